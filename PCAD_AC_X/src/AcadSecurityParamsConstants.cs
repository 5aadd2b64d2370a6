/*
 * Declares a COM-visible constant that names an RC4 algorithm identifier for the security
 * parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[Guid("3B19000E-4DBF-4E18-9326-C58555D9BA6F")]
	public enum AcadSecurityParamsConstants
	{
		ACADSECURITYPARAMS_ALGID_RC4 = 26625
	}
}
