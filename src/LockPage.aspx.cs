/*
 * Shows a lock screen for the signed-in session and unlocks it by checking the password again. On
 * first load it sets Session["LockSession"] to "Y" and fills the name, lock reason and current
 * time labels from session and query values. On the login button click it validates the password
 * against Session["UserName"]; on success it sets the flag to "N" and sends script that either
 * closes the parent window's lock element or redirects. Validation errors come back through a
 * fading message script.
 */
using Cylaza.Sysatro.CAS.Core;
using Cylaza.Sysatro.CAS.Domain;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
public class EMR_LockPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	public EMR_LockPage()
	{
		// Without this wiring Page_Load never runs and the first-display setup is skipped.
		Load += Page_Load;
	}
	
	
	protected global::ASP.global_asax ApplicationInstance
	{
		get
		{
			return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
		}
	}
	
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		}
	}
	
	/// <summary>
	/// ScriptManager1 control.
	/// </summary>
	protected global::System.Web.UI.ScriptManager ScriptManager1;
	
	/// <summary>
	/// divMessage control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
	
	/// <summary>
	/// spnTime control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnTime;
	
	/// <summary>
	/// spnDay control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnDay;
	
	/// <summary>
	/// spnMonth control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnMonth;
	
	/// <summary>
	/// spnMessage control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnMessage;
	
	/// <summary>
	/// spnDoctor control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnDoctor;
	
	/// <summary>
	/// txtPassword control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtPassword;
	
	/// <summary>
	/// btnLogin control.
	/// </summary>
	[global::System.Runtime.CompilerServices.AccessedThroughPropertyAttribute("btnLogin")]
	private global::System.Web.UI.HtmlControls.HtmlButton _btnLogin;
	
	protected virtual global::System.Web.UI.HtmlControls.HtmlButton btnLogin
	{
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		get
		{
			return this._btnLogin;
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			// The handler is detached from any previous button before the new one gets it. A
			// replaced control therefore stops calling btnLogin_ServerClick, and the handler is
			// not added twice; removal works because delegates with the same target and method
			// compare equal.
			global::System.EventHandler handler = new global::System.EventHandler(this.btnLogin_ServerClick);
			if ((this._btnLogin != null)) {
				this._btnLogin.ServerClick -= handler;
			}
			this._btnLogin = value;
			if ((this._btnLogin != null)) {
				this._btnLogin.ServerClick += handler;
			}
		}
	}
	
	/// <summary>
	/// hdnChanged control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnChanged;
	
	/// <summary>
	/// Updatepanel1 control.
	/// </summary>
	protected global::System.Web.UI.UpdatePanel Updatepanel1;
	
	/// <summary>
	/// form1 control.
	/// </summary>
	protected global::System.Web.UI.HtmlControls.HtmlForm form1;
	
	protected void Page_Load(object sender, EventArgs e)
	{
		// Postbacks from the login button skip this, so the lock flag is set and the labels are
		// filled only when the page is first shown.
		if (!IsPostBack)
		{
			Session["LockSession"] = "Y";
			LoadDetails();
			hdnChanged.Value = "1";
		}
	}

	protected void btnLogin_ServerClick(object sender, EventArgs e)
	{
		UserProfileDto objUserProfileDto = new UserProfileDto();
		UserProfileBLL objUserProfileBLL = new UserProfileBLL();

		try
		{
			// Success is judged only by a non-empty UserCode. An empty one leaves the session
			// locked and sends no script or message.
			objUserProfileDto = objUserProfileBLL.ValidateUser(Conversions.ToString(Session["UserName"]), txtPassword.Value.Trim());

			if (!string.IsNullOrEmpty(objUserProfileDto.UserCode))
			{
				Session["LockSession"] = "N";

				// If the parent's #CallingLockPage element is visible, it is hidden and its src is
				// cleared; otherwise the window itself is redirected.
				string jsLScriptFunction = " if (window.parent.$('#CallingLockPage').is(':visible'))";
				jsLScriptFunction = jsLScriptFunction + " { window.parent.$('#CallingLockPage').hide();window.parent.$('#CallingLockPage').attr('src','');} ";

				// The compare is case-sensitive, so only exactly "CR" goes to CareDeskHome.aspx. A
				// missing From value compares as non-zero and goes to DoctorHome.aspx.
				if (string.Compare(Request["From"], "CR", false) == 0)
					jsLScriptFunction = jsLScriptFunction + " else {window.location.href ='CareDeskHome.aspx';}";
				else
					jsLScriptFunction = jsLScriptFunction + " else {window.location.href ='DoctorHome.aspx';}";

				RunScript(jsLScriptFunction);
			}


		}
		catch (Exception ex)
		{
			// ShowMessage encodes the text, so any exception message can be put into the script
			// safely.
			ShowMessage(true, ex.Message, true);
		}
	}

	private void LoadDetails()
	{
		DoctorBLL objDoctorBLL = new DoctorBLL();
		DoctorDto objDoctorDto = new DoctorDto();

		Criteria objCriteria = new Criteria();

		try
		{
			objCriteria.Clear();
			// This matches the doctor row whose DoCode equals the session's DoCode.
			objCriteria.Add("DoCode", "=", Session["DoCode"], "");
			// When no doctor matches, the empty DoctorDto stays, so the labels below are still set.
			objDoctorDto = objDoctorBLL.Retrieve(objCriteria).ElementAtOrDefault(0) ?? objDoctorDto;

			// Care-desk callers see the session user name; all others see the doctor's name with
			// each word capitalised.
			if (string.Compare(Request["From"], "CR", false) == 0)
				spnDoctor.InnerText = "User : " + Session["UserName"];
			else
				spnDoctor.InnerText = "Dr. " + Strings.StrConv(objDoctorDto.DocName, VbStrConv.ProperCase, 0);

			// If the AutoLock value cannot be converted, the exception skips the rest of this
			// block and the empty catch leaves the message and time labels blank.
			if (Conversions.ToDouble(Request["AutoLock"]) == 1d)
			{
				spnMessage.InnerText = "Your Session is Locked due to Inactivity";
			}
			else
			{
				spnMessage.InnerText = "Your Session is Locked";
			}
			// With the invariant culture, 14:05 on Monday 5 March gives "02:05 PM", "Monday" and
			// "5, March".
			spnTime.InnerText = DateTime.Now.ToString("hh:mm tt", CultureInfo.InvariantCulture);
			spnDay.InnerText = DateTime.Now.ToString("dddd", CultureInfo.InvariantCulture);
			spnMonth.InnerText = DateTime.Today.ToString("d, MMMM", CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
		}

	}

	private void RunScript(string Script)
	{
		// Because the key "Message" is fixed, a second registration in the same request under the
		// same type and key is ignored.
		ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Message", Script, true);

	}

	private void ShowMessage(bool Visible, string sMessage = "", bool AutoHide = true)
	{
		string jsShowMessage = "";
		if (Visible)
		{
			// stop(true,true) clears any queued animations and finishes the current one, so
			// repeated messages do not stack up.
			jsShowMessage = "$('#divMessage').stop(true,true).fadeIn('slow');";
			jsShowMessage = jsShowMessage + "$('#divMessage').html('" + HttpUtility.JavaScriptStringEncode(sMessage) + "');";
			if (AutoHide)
			{
				jsShowMessage += "$('#divMessage').stop(true,true).delay(6000).fadeOut('slow');";
			}
		}
		else
		{
			jsShowMessage = "$('#divMessage').hide('slow');";
		}

		// The key is the current time to the second. Messages in different seconds each register,
		// but a second message within the same second reuses the key and is dropped.
		ScriptManager.RegisterClientScriptBlock(this, this.GetType(), DateTime.Now.ToString("yyyyMMddHHmmss"), jsShowMessage, true);
	}
}
