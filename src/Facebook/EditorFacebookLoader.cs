/*
 * Supplies the editor Facebook implementation, obtained from FBComponentFactory, to the compiled
 * loader.
 */
using UnityEngine;

namespace Facebook
{
    public class EditorFacebookLoader : FB.CompiledFacebookLoader
    {

        protected override IFacebook fb { get { return FBComponentFactory.GetComponent<EditorFacebook>(); } }
        
    }
}
