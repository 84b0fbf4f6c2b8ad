using Example;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    [Collection("Client")]
    public class EffectsTests
    {
        /// <summary>
        /// E1: with the hero in its range the hurdle slides back toward its stop position, and the
        /// sparks (a 3 s system that does not loop) destroy themselves once it is over.
        /// </summary>
        [Fact]
        public void HurdleMovesAndSparksGoWhenTheirDurationIsOver()
        {
            ClientBoot.FreshScene();
            Transform hurdle = GameObject.Find("Effects/Hurdle").transform;
            float start = hurdle.localPosition.z;
            Assert.NotNull(GameObject.Find("Effects/Sparks"));

            Program.Execute("wait 1.5");
            Assert.True(hurdle.localPosition.z < start - 1);
            Assert.Null(GameObject.Find("Effects/Sparks"));
        }

        /// <summary>
        /// E2: a click on the row grows its sprite and collider by 70 and shows the description
        /// after the growth; a second click hides it at once and shrinks both back.
        /// </summary>
        [Fact]
        public void ExpandRowGrowsShowsItsDescriptionAndCollapses()
        {
            ClientBoot.FreshScene();
            GameObject row = GameObject.Find("Effects/ExpandRow");
            GameObject description = row.transform.Find("RowDescription").gameObject;

            Program.Execute("click Effects/ExpandRow");
            Program.Execute("wait 0.6");
            Assert.Equal(170, row.GetComponent<UISprite>().height);
            Assert.Equal(170, row.GetComponent<BoxCollider>().size.y);
            Assert.True(description.activeSelf);

            Program.Execute("click Effects/ExpandRow");
            Assert.False(description.activeSelf);
            Program.Execute("wait 0.6");
            Assert.Equal(100, row.GetComponent<UISprite>().height);
            Assert.Equal(100, row.GetComponent<BoxCollider>().size.y);
        }
    }
}
