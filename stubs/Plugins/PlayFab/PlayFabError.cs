// Stand-in for the PlayFab SDK (the fishing game's backend service): the error a failed call reports.
namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Success = 0,
        InvalidParams = 1000,
        AccountNotFound = 1001,
        NotAuthenticated = 1074,
    }

    public class PlayFabError
    {
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        internal PlayFabError(PlayFabErrorCode error, string message)
        {
            Error = error;
            ErrorMessage = message;
            // Set here from the error code alone, whereas the SDK fills both from the server's
            // response.
            HttpCode = error == PlayFabErrorCode.NotAuthenticated ? 401 : 400;
            HttpStatus = error == PlayFabErrorCode.NotAuthenticated ? "Unauthorized" : "BadRequest";
        }

        public override string ToString()
        {
            return HttpCode + " " + HttpStatus + " " + Error + ": " + ErrorMessage;
        }
    }
}
