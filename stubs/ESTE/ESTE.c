/* Stand-in for ESTE.dll, the native speech-training engine of 003_InitialSetup (not in the sources).
 * It has the eight exports that ViewModels/InitialSetupViewModel.cs declares, each with its declared
 * calling convention and signature. It keeps the callbacks it is handed and answers the success
 * callbacks at once; there is no engine behind it, so it never sends a recognition result.
 * Built into bin/ESTE.dll (64-bit Windows) by the mingw-w64 cross compiler (003's csproj). */
#include <windows.h>

/* SuccessCallback has no UnmanagedFunctionPointer attribute: the platform default, stdcall. */
typedef void (__stdcall *SuccessCallback)(BOOL success);
typedef void (__stdcall *RecoResultCallback)(BOOL success);
typedef void (__cdecl *AverageCallback)(float average);
typedef void (__cdecl *SecondTryCallback)(int count);

static RecoResultCallback recoResultCallback;
static AverageCallback averageCallback;
static SecondTryCallback secondTryCallback;
static SuccessCallback successCallback;

/* The success callbacks are kept as the last one handed over, and answered before the call returns. */
static void Answer(SuccessCallback callback)
{
    successCallback = callback;
    if (callback) callback(TRUE);
}

__declspec(dllexport) void __cdecl StopDictation(void)
{
}

__declspec(dllexport) void __cdecl DisposeRecoEngine(SuccessCallback callback)
{
    Answer(callback);
}

__declspec(dllexport) void __cdecl StopRecoLoop(SuccessCallback callback)
{
    Answer(callback);
}

__declspec(dllexport) void __cdecl StartListening(SuccessCallback callback, const char *text)
{
    Answer(callback);
}

__declspec(dllexport) void __cdecl CreateRecoEngine(SuccessCallback callback, int startPosition)
{
    Answer(callback);
}

__declspec(dllexport) void __stdcall SetRecoResultCallback(RecoResultCallback callback)
{
    recoResultCallback = callback;
}

__declspec(dllexport) void __cdecl SendAvgConf(AverageCallback callback)
{
    averageCallback = callback;
}

__declspec(dllexport) void __cdecl SendSecondTryCount(SecondTryCallback callback)
{
    secondTryCallback = callback;
}
