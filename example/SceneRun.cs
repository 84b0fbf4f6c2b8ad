using System.Collections.Generic;
using TelriFen.Client;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The run's second track piece (shield and speed-boost pickups, a double bonus, 60 yellow
    /// laddoos then 5 orange in the middle lane, a farmer there and a haystack in the left lane)
    /// and a HUD line that reads the runner out. MainGameX lays the pieces ("Track" and "Track2")
    /// one TrackLength apart and moves those the runner has passed ahead.
    /// </summary>
    public static partial class Scene
    {
        static void BuildRun()
        {
            GameObject piece = Obj("Track2", null, 0, 0, mainGame.GetComponent<MainGameScript>().MainGameDef.TrackLength);
            mainGame.GetComponent<MainGameScript>().Track = new[] { roots.Find(r => r.name == "Track").transform, piece.transform };
            Trigger("TrackStart", piece, 5, "TrackStart");
            Pickup("Shield", piece, 10, "Shield");
            Pickup("ShieldSpeedBoost", piece, 20, "ShieldSpeedBoost");
            Add<PickUpScript>(Pickup("DoubleBonus", piece, 30, "DoubleBonus"), p => p.PfDestructionFx = Effect("DoublebonusExplose_Y"));
            GameObject sparkle = Effect("LaddooEffect");
            for (int i = 0; i < 60; i++)
                Add<LaddooScript>(Trigger("YellowLaddoo" + (i + 4), piece, 40 + 2 * i, "YellowLaddoo", 0.5f), l => l.ladooeffects = sparkle);
            for (int i = 0; i < 5; i++)
                Add<LaddooScript>(Trigger("OrangeLaddoo" + (i + 4), piece, 170 + 2 * i, "OrangeLaddoo", 0.5f), l => l.ladooeffects = sparkle);
            Blocker("Farmer", piece, 0, 200, 2, "Farmer");
            Add<HaystackScript>(Blocker("Haystack", piece, -2.5f, 220, 1.5f, "Haystack"));

            GameObject hud = gameUI.transform.Find("GameScreen/HUD").gameObject;
            Add<RunnerReadout>(hud, r => r.label = Label("Runner", hud));
        }

        static GameObject Pickup(string name, GameObject piece, float z, string tag)
        {
            return Trigger(name, piece, z, tag, 1);
        }

        /// <summary>
        /// An obstacle one lane wide, standing on the ground.
        /// </summary>
        static GameObject Blocker(string name, GameObject piece, float x, float z, float height, string tag)
        {
            GameObject o = Obj(name, piece, x, height / 2, z);
            o.tag = tag;
            Add<BoxCollider>(o, c => c.size = new Vector3(2.5f, height, 1));
            Add<MeshRenderer>(o);
            return o;
        }
    }

    /// <summary>
    /// The host's read-out of the runner for `show`: position, forward speed, level, combo and the
    /// abilities attached.
    /// </summary>
    public class RunnerReadout : MonoBehaviour
    {
        public UILabel label;

        void Update()
        {
            HumanX human = MainGameX.Instance.Human;
            Vector3 p = human.GameObject.transform.position;
            var on = new List<string>();
            if (MainGameX.Instance.Controller.IsJumping()) on.Add("jumping");
            if (MainGameX.Instance.Controller.IsSliding()) on.Add("sliding");
            if (human.IsMagnetAttached) on.Add("carpet");
            if (human.IsBlasterAttached) on.Add("blaster");
            if (human.IsDoubleBonusAttached) on.Add("double");
            if (human.IsShieldAttached) on.Add("shield");
            if (human.IsShieldSpeedBoostAttached) on.Add("boost");
            if (!human.IsLifeSaverFinish) on.Add("lifesaver");
            if (human.timeLaddooSaverStart > 0) on.Add("laddoosaver");
            label.text = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "x={0:0.0} y={1:0.00} z={2:0} speed={3:0} level={4} combo={5} villagers={6} {7}",
                p.x, p.y, p.z, human.GameObject.rigidbody.velocity.z, human.CurrentLevel, LadooMec.LaddoosCombo,
                human.HitVillagersCount, string.Join(",", on));
        }
    }
}
