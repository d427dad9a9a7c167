/*
 * Reads every Doctor row through the criteria's query and copies each row's code and name into a
 * list of DTOs.
 */
using System.Collections.Generic;
using System.Data;
using Cylaza.Sysatro.CAS.Domain;

namespace Cylaza.Sysatro.CAS.Core
{
	public class DoctorBLL
	{
		/// <summary>
		/// The Doctor rows that match the criteria.
		/// </summary>
		public List<DoctorDto> Retrieve(Criteria objCriteria)
		{
			List<DoctorDto> lstDoctors = new List<DoctorDto>();
			// A DBNull column value becomes null through the as cast.
			foreach (DataRow drDoctor in objCriteria.Select("SELECT DoCode, DocName FROM Doctor").Rows)
				lstDoctors.Add(new DoctorDto { DoCode = drDoctor["DoCode"] as string, DocName = drDoctor["DocName"] as string });
			return lstDoctors;
		}
	}
}
