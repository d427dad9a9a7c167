using Cylaza.Sysatro.CAS.Core;
using Cylaza.Sysatro.CAS.Domain;
using System;
using System.Web.UI.HtmlControls;
/// <summary>
/// Sign in: keeps the user's name and doctor code in the session for the lock screen and goes to the
/// doctor's or the care desk's home page. Login.aspx?Logout=1 ends the session.
/// </summary>
public class Login : System.Web.UI.Page
{
	public Login()
	{
		Load += Page_Load;
	}

	protected HtmlGenericControl divMessage;
	protected HtmlInputText txtUserName;
	protected HtmlInputPassword txtPassword;

	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack && Request["Logout"] == "1")
			Session.Abandon();
	}

	protected void btnLogin_ServerClick(object sender, EventArgs e)
	{
		UserProfileDto objUserProfileDto = new UserProfileBLL().ValidateUser(txtUserName.Value.Trim(), txtPassword.Value.Trim());
		if (!string.IsNullOrEmpty(objUserProfileDto.UserCode))
		{
			Session["UserName"] = objUserProfileDto.UserName;
			Session["DoCode"] = objUserProfileDto.DoCode;
			Response.Redirect(string.IsNullOrEmpty(objUserProfileDto.DoCode) ? "EMR/CareDeskHome.aspx" : "EMR/DoctorHome.aspx", false);
		}
		else
		{
			divMessage.InnerText = "The user name or password is wrong.";
		}
	}
}
