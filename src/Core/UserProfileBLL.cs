using System.Data;
using Cylaza.Sysatro.CAS.Domain;

namespace Cylaza.Sysatro.CAS.Core
{
	public class UserProfileBLL
	{
		/// <summary>
		/// The profile with this user name and password; when none matches, one whose UserCode is "".
		/// </summary>
		public UserProfileDto ValidateUser(string UserName, string Password)
		{
			Criteria objCriteria = new Criteria();
			objCriteria.Add("UserName", "=", UserName, "AND");
			objCriteria.Add("Password", "=", Password, "");
			DataTable dtUsers = objCriteria.Select("SELECT UserCode, UserName, DoCode FROM UserProfile");
			if (dtUsers.Rows.Count == 0)
				return new UserProfileDto { UserCode = "" };
			DataRow drUser = dtUsers.Rows[0];
			return new UserProfileDto { UserCode = drUser["UserCode"] as string, UserName = drUser["UserName"] as string, DoCode = drUser["DoCode"] as string };
		}
	}
}
