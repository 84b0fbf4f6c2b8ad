/*
 * Owns an EntityX built around this component and forwards OnEnable to it, first creating a
 * default EntityDef or a fresh EntityX if either is missing.
 */
using UnityEngine;
using TelriFen;
using TelriFen.Client;
using TelriFen.Client.Components;
using TelriFen.Utility;

public class EntityScript : MonoBehaviour
{
    public EntityDef EntityDef;
    public EntityX Entity;

    void Awake()
    {
        Entity = new EntityX(this);
    }

    void OnEnable()
    {
        if(EntityDef == null)
        {
            EntityDef = new EntityDef();
        }
        if (Entity == null)
        {
            Entity = new EntityX(this);
        }
        Entity.OnEnable();
    }
}
