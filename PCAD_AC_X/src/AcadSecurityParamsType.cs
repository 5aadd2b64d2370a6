/*
 * Lists security parameter options. Each value is a distinct single bit, so values can be combined
 * with bitwise OR.
 */
using System;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[Guid("535E8132-33D6-4ECD-A2FC-5CF9C19F9733")]
	public enum AcadSecurityParamsType
	{
		ACADSECURITYPARAMS_ENCRYPT_DATA = 1,
		ACADSECURITYPARAMS_ENCRYPT_PROPS = 2,
		ACADSECURITYPARAMS_SIGN_DATA = 16,
		ACADSECURITYPARAMS_ADD_TIMESTAMP = 32
	}
}
