using TelriFen;
using UnityEngine;

namespace Example
{
    public static partial class Scene
    {
        static GameObject npcJumper;

        // Server-driven entities beside the track, at z 0 (the server keeps x and y only): a
        // jumper, a patroller on a strip of ground (MoverX pushes only over ground), an NPC that
        // hurts on contact, and a walker whose patrol takes it through the NPC, 50 hit points a
        // touch. Drag 5 levels the mover's pushes off at about 3 m/s and makes a hop about 1.1 high.
        static void BuildNpcs()
        {
            GameObject npcs = Obj("Npcs", null, -100, 0, 0);
            Add<BoxCollider>(Obj("NpcGround", npcs, 0, -0.5f), c => c.size = new Vector3(60, 1, 4));

            GameObject jumper = npcJumper = Obj("Jumper", npcs, -20, 0.5f);
            Add<BoxCollider>(jumper);
            Add<Rigidbody>(jumper, b => b.drag = 5);
            Add<JumperScript>(jumper, j => { j.JumperDef.JumpHeight = 3; j.JumperDef.JumpRate = 2; });

            GameObject patroller = Obj("Patroller", npcs, -8, 0.5f);
            Add<BoxCollider>(patroller);
            Add<Rigidbody>(patroller, b => b.drag = 5);
            Add<MoverScript>(patroller);
            Add<PatrollerScript>(patroller, p => p.PatrollerDef.PatrolRange = 3);

            GameObject npc = Obj("Npc", npcs, 10, 0.5f);
            Add<BoxCollider>(npc);
            Add<NpcScript>(npc, n => n.NpcDef.DamageToCharacterOnContact = 50);

            GameObject walker = Obj("Walker", npcs, 8, 0.5f);
            Add<BoxCollider>(walker);
            Add<Rigidbody>(walker, b => b.drag = 5);
            Add<MoverScript>(walker);
            Add<PatrollerScript>(walker, p => p.PatrollerDef.PatrolRange = 3);
            Add<AttackeeScript>(walker, a => a.AttackeeDef.HitPoints = 150);
        }
    }
}
