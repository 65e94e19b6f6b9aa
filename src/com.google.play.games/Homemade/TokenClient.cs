/*
 * Internal token contract: it returns the access token and email directly, or returns the email
 * with a status code and an ID token through callbacks, and lets a rationale be set.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using System;

    internal interface TokenClient
    {
        string GetAccessToken();
        string GetEmail();
        void GetEmail(Action<CommonStatusCodes, string> callback);
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);
        void SetRationale(string rationale);
    }
}
