/*
 * Checks the data layer against the database's sample rows. It covers password validation, doctor
 * lookup by code, a null criterion value, and how each condition's conjunction joins it to the
 * next condition.
 */
using System.Linq;
using Cylaza.Sysatro.CAS.Core;
using Xunit;

namespace Cylaza.Sysatro.CAS.Tests
{
	/// <summary>The data layer against the sample rows of db/cas.sql.</summary>
	public class DataTests
	{
		[Fact]
		public void ValidateUser_AcceptsOnlyTheRightPassword()
		{
			UserProfileBLL objUserProfileBLL = new UserProfileBLL();
			Assert.Equal("D001", objUserProfileBLL.ValidateUser("jsmith", "lock123").DoCode);
			// A wrong password still returns a profile, but its UserCode is empty.
			Assert.Equal("", objUserProfileBLL.ValidateUser("jsmith", "wrong").UserCode);
		}

		[Fact]
		public void Retrieve_ByDoCode()
		{
			Criteria objCriteria = new Criteria();
			objCriteria.Add("DoCode", "=", "D001", "");
			Assert.Equal("JOHN SMITH", new DoctorBLL().Retrieve(objCriteria).Single().DocName);
		}

		[Fact]
		public void Criteria_NullValueMatchesNothing()
		{
			Criteria objCriteria = new Criteria();
			objCriteria.Add("DoCode", "=", null, "");
			Assert.Empty(new DoctorBLL().Retrieve(objCriteria));
		}

		[Theory]
		[InlineData("OR", 1)]
		[InlineData("AND", 0)]
		public void Criteria_JoinsConditionsByTheirConjunction(string Conjunction, int Count)
		{
			Criteria objCriteria = new Criteria();
			// The first condition's conjunction links it to the second. With OR, D001 or D999
			// finds one doctor; with AND, D001 and D999 finds none.
			objCriteria.Add("DoCode", "=", "D001", Conjunction);
			objCriteria.Add("DoCode", "=", "D999", "");
			Assert.Equal(Count, new DoctorBLL().Retrieve(objCriteria).Count);
		}
	}
}
