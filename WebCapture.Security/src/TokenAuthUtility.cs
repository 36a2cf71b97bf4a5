using EVVIVO.Logging.Contracts;
using System;
using System.Linq;
using System.Threading;
using System.Windows;

namespace WebCapture.Security
{
    public static class TokenAuthUtility
    {
        private const string ORIGIN = "origin";
        public const int TIMEOUT_SECONDS = 30;

        public static bool popupOpen = false;

        static AutoResetEvent autoEvent = new AutoResetEvent(true);

        static string rejectedOrigin = "";

        //
        // returns true if origin & token are accepted, otherwise false
        //
        public static bool AuthToken(string origin, string token, ITokenStore tokenStore, ILogger logger, ISettingStore settingsStore)
        {
            WebCaptureSecurityToken webCaptureToken = WebCaptureSecurityToken.FromString(token);
            DateTime serverDateTimeIssuedUtc = webCaptureToken.DateTime.ToUniversalTime();
            DateTime clientDateTimeIssuedUtc = webCaptureToken.DateTimeClient.ToUniversalTime();
            DateTime serverDateTimeNowUtc = DateTime.UtcNow;

            if ((serverDateTimeNowUtc - serverDateTimeIssuedUtc).TotalSeconds > TIMEOUT_SECONDS || (serverDateTimeNowUtc - serverDateTimeIssuedUtc).TotalSeconds < 0)
            {
                logger.Warning("Invalid server timestamp. Local time may not match server time.");
                if (Math.Abs((serverDateTimeNowUtc - clientDateTimeIssuedUtc).TotalSeconds) > TIMEOUT_SECONDS)
                {
                    logger.Critical("Web socket connection rejected due to invalid timestamp.");
                    return false;
                }
            }
            else if (webCaptureToken.UserToken == null)
            {
                logger.Critical("Web socket connection rejected due to invalid user.");
                return false;
            }
            else if (webCaptureToken.ServerName == null)
            {
                logger.Critical("Web socket connection rejected due to bad servername.");
                return false;
            }

            // Critical sections here to handle concurrent token auth attempts and origin auths.
            autoEvent.WaitOne();
            autoEvent.Reset();
            try
            {
                //
                // local browser plugin creates and registers origin key on first connection it makes.
                // the client can then trust the origin on subsequent connections via this key
                //
                if (!settingsStore.SettingExists(ORIGIN))
                {
                    settingsStore.UpdateSetting(ORIGIN, origin);
                    autoEvent.Set();
                }
                else
                {
                    var origins = settingsStore.GetOrigins(ORIGIN);
                    if (!origins.Contains(origin))
                    {
                        // check if this web page was rejected already
                        if (rejectedOrigin == origin)
                        {
                            logger.Warning($"Rejected origin {origin} tried to connect and was denied due to earlier user choice.");
                            autoEvent.Set();
                            return false;
                        }

                        var currentAcceptedOrigins = string.Join(", ", settingsStore.GetOrigins(ORIGIN));

                        logger.Critical($"Web socket connection attempted from an unauthorized origin. Origin was {origin}. Accepted origins are {currentAcceptedOrigins}");

                        bool addOrigin;
                        try { addOrigin = showOriginAddDialog(origin, currentAcceptedOrigins); }
                        catch (Exception e) { logger.Error("The prompt for an untrusted host could not be shown.", e); addOrigin = false; }
                        if (addOrigin)
                        {
                            rejectedOrigin = "";
                            var updatedOrigins = origins.ToList();
                            updatedOrigins.Add(origin);
                            logger.Critical($"Web socket connection attempted from an unauthorized origin {origin}. Attempt was ACCEPTED by user.");
                            settingsStore.UpdateSetting(ORIGIN, string.Join(";", updatedOrigins.ToArray()));
                            autoEvent.Set();
                        }
                        else
                        {
                            rejectedOrigin = origin;
                            logger.Critical($"Web socket connection attempted from an unauthorized origin {origin}. Attempt was REJECTED by user.");
                            autoEvent.Set();
                            return false;
                        }
                    }
                    autoEvent.Set();
                }
            }
            catch
            {
                autoEvent.Set();
                throw;
            }

            if (tokenStore.TokenExists(token))
            {
                logger.Critical("Web socket connection attempted using duplicate security token.");
                return false;
            }

            tokenStore.AddToken(token, webCaptureToken);
            return true;
        }

        private static bool showOriginAddDialog(string newOrigin, string currentHostsCsv)
        {
            var promptWithNewHost = $"A host \"{newOrigin}\" is trying to connect to the AlvaDor Desktop Client. Do you want to add this host to the trusted hosts list?";
            var userChoice = MessageBox.Show($"{promptWithNewHost}\nCurrently approved hosts are {currentHostsCsv}", "Untrusted Connection Attempt", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No,
                    MessageBoxOptions.DefaultDesktopOnly);
            return userChoice == MessageBoxResult.Yes;
        }
    }
}
