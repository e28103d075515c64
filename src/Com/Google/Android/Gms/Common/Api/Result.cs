using Com.Google.Android.Gms.Common;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
	// C# stub for Java interface defined at [BaseOutputDir]/unityLibrary/ActualSource/Google.Play.Games/out.jar/com/google/android/gms/common/api/Result.java
	public interface Result
	{
		/// <summary>
		/// Every result type exposes its status through this member, and the callback constraint
		/// relies on it.
		/// </summary>
		Status getStatus();
	}
}
