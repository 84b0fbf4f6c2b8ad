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
        /// E1: the hurdle stays at its stop position once it reaches it.
        /// </summary>
        [Fact]
        public void TheHurdleStopsAtItsStopPosition()
        {
            ClientBoot.FreshScene();
            Transform hurdle = GameObject.Find("Effects/Hurdle").transform;
            float stop = hurdle.localPosition.z - 1;
            hurdle.GetComponent<hurdlemove>().stopPosition = stop;

            Program.Execute("wait 1.5");
            Assert.InRange(hurdle.localPosition.z, stop - 0.01f, stop + 0.06f);
        }

        /// <summary>
        /// E1: a ramp still under way when its phase ends stops, so the curve turns back.
        /// </summary>
        [Fact]
        public void TheCurveTurnsBackWhenItsPhaseEndsMidRamp()
        {
            ClientBoot.FreshScene();
            var curves = GameObject.Find("_CurveChangeManager").GetComponent<CurveChangerManager>();
            curves.speed = 0.2f;
            curves.minTime = curves.maxTime = 1;
            curves.Reset();

            Program.Execute("wait 1.2");
            float turned = curves.Curvature;
            Program.Execute("wait 0.5");
            Assert.True(curves.Curvature < turned - 0.0001f);
        }

        /// <summary>
        /// E2: a click on the row grows its sprite and collider by 70 and shows the description
        /// after the growth; a second click hides it at once and shrinks both back; a click while
        /// it shrinks grows it again.
        /// </summary>
        [Fact]
        public void ExpandRowGrowsShowsItsDescriptionCollapsesAndRegrowsMidCollapse()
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

            Program.Execute("click Effects/ExpandRow");
            Program.Execute("wait 0.6");
            Program.Execute("click Effects/ExpandRow");
            Program.Execute("wait 0.1");
            Program.Execute("click Effects/ExpandRow");
            Program.Execute("wait 0.6");
            Assert.Equal(170, row.GetComponent<UISprite>().height);
            Assert.Equal(170, row.GetComponent<BoxCollider>().size.y);
            Assert.True(description.activeSelf);
        }
    }
}
