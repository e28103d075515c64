using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
	// C# stub for Java interface defined at [BaseOutputDir]/unityLibrary/ActualSource/Google.Play.Games/out.jar/com/google/android/gms/common/api/ResultCallback.java
	public interface ResultCallback<R> where R : Result
	{
		/// <summary>
		/// R is limited to Result types, so a handler can always read getStatus on the argument.
		/// </summary>
		void onResult(R arg_Result_1);
	}
}
