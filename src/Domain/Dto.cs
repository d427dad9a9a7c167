namespace Cylaza.Sysatro.CAS.Domain
{
	/// <summary>A row of UserProfile.</summary>
	public class UserProfileDto
	{
		public string UserCode { get; set; }
		public string UserName { get; set; }
		public string DoCode { get; set; }
	}

	/// <summary>A row of Doctor.</summary>
	public class DoctorDto
	{
		public string DoCode { get; set; }
		public string DocName { get; set; }
	}
}
