/*
 * Gives the compiled loader base its Android implementation by fetching an AndroidFacebook
 * component from the factory.
 */
namespace Facebook
{
	using FB;
  using AOT;

  /**
   * Android loader for FB SDK
  */

  public class AndroidFacebookLoader : CompiledFacebookLoader
  {
    public AndroidFacebookLoader() : base() {}

    override protected IFacebook fb { get { return FBComponentFactory.GetComponent<AndroidFacebook>(); } }
  }
}
