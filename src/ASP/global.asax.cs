namespace ASP {
	
	/// <summary>
	/// The site's application class (~/Global.asax).
	/// </summary>
	public class global_asax : global::System.Web.HttpApplication {
	}
}
