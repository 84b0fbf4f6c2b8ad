using System;

namespace TelriFen
{
    /// <summary>
    /// The base class for all component definitions
    /// </summary>
    [Serializable]
    [NetSerialize]
    public abstract class GameComponentDef : BaseObjDef
    {
		/// <summary>
		/// The back link to the entity def is not serialized. InitComponentDef or the server
		/// factory sets it.
		/// </summary>
		[NonSerialized]
		public EntityDef ParentDef;

		#region Custom API
		protected GameComponentDef()
        {
        }

        /// <summary>
        /// Call when creating a GameComponent to give it a reference to its entityDef container
        /// </summary>
        public void InitComponentDef(EntityDef defEntity)
        {
			ParentDef = defEntity;

            // This appends, so calling it twice lists the def twice.
            defEntity.Components.Add(this);
        }
        #endregion
	}
}
