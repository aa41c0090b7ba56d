/// <summary>
/// Declares callback delegates that return an error through a ref parameter, plus the contracts for
/// sending requests and parsing responses.
/// </summary>
internal delegate void CallCompleted<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, ref T4 error);
internal delegate TResult CallCompleted2<T1, T2, T3, T4, TResult>(T1 arg1, T2 arg2, T3 arg3, ref T4 error);

namespace ZalveVik.SymeRex.SDK
{
    internal interface IConnection
    {
        SDKResponse SendRequest(SDKParameters parameters);
    }

    internal interface IParserTo<T>
    {
        T ParseTo(string response);
    }
}
