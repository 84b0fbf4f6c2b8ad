namespace Facebook
{
	using FB;

  /**
   * WebPlayer loader for FB SDK
  */
  public class CanvasFacebookLoader : RemoteFacebookLoader
  {
    public CanvasFacebookLoader(): base() {}

    /// <summary>
    /// This name is handed to the remote base loader and must stay "CanvasFacebook".
    /// </summary>
    override protected string className { get { return "CanvasFacebook"; } }
  }
}
