/*
 * Reports errors to the Raygun service. Send adds three things to the custom data: a message, a
 * fresh report ID and, unless turned off, the global values stored by SetCustomData. It then hands
 * either an exception or a bare message to InternalRaygunClient, sending at once or queueing in
 * the background. The client reads its API key from the app settings and stamps the installer
 * version. It also replaces Raygun's own stack trace with lines parsed from .NET stack-trace text,
 * so message-only reports still show where they came from.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

using Mindscape.Raygun4Net;
using Mindscape.Raygun4Net.Messages;

using System.Diagnostics;
using System.Text.RegularExpressions;

namespace BootstrapperApp {
    public static class ErrorNotifier {
        static InternalRaygunClient _raygunClient = new InternalRaygunClient();
        /// <summary>
        /// Global values added once by SetCustomData and merged into every report that asks for
        /// them.
        /// </summary>
        static Dictionary<string, object> _customData = new Dictionary<string, object>();
        public static void Send(Exception exception = null, string message ="", Dictionary<string, object> customData = null,bool inBackground = false, bool sendCustomData = true, bool sendRaygunEvent = true) {
            // The caller's dictionary is written to in place, so after the call it also holds the
            // Message and Report ID keys.
            if (customData == null) {
                customData = new Dictionary<string, object>();
            }

            // add custom data so that the report id is inside it
            Guid reportId = GenerateCustomData(message, customData, sendCustomData);
            // With sendRaygunEvent false the custom data is still filled in and a report ID made,
            // but nothing is logged or sent.
            if (!sendRaygunEvent) {
                return;
            }

            Log.Verbose($"Sending Raygun (Report ID = {reportId}): {(exception == null ? message : exception.Message)}");

            if (exception == null) { 
                _raygunClient.SendRaygun(message, customData,inBackground);
            } else {
                _raygunClient.SendRaygun(exception, message, customData, inBackground);
            }
            Log.Verbose(inBackground ? "Raygun queued to send in the background": "Raygun sent");
        }

        static Guid GenerateCustomData(string message, Dictionary<string, object> customData, bool withGlobalData) {
            var reportId = Guid.NewGuid();
            // These two keys always overwrite any caller values of the same name.
            customData["Message"] = message;
            customData["Report ID"] = reportId;

            foreach (var kvp in _customData) {
                // Keys the caller passes in take priority over the global values from
                // SetCustomData, which are left out when withGlobalData is false.
                if (withGlobalData && !customData.ContainsKey(kvp.Key)) {
                    customData[kvp.Key] = kvp.Value;
                }
            }
            return reportId;
        }

        /// <summary>
        /// A second call throws ArgumentException, because Dictionary.Add rejects a key that is
        /// already present.
        /// </summary>
        public static void SetCustomData(string printerType, string ipAddress) {
            _customData.Add("PrinterType", printerType);
            _customData.Add("IpAdress", ipAddress);
        }

        internal class InternalRaygunClient : RaygunClient {
            const string _productionKey = "RaygunProductionAppkey";
            const string _devKey = "RaygunDevelopmentAppKey";

            public RaygunMessage RaygunMessage { get; set; }

            public InternalRaygunClient()
                : base(RaygunKey()) {
                ApplicationVersion = AssemblyUtilities.GetInstallerVersion?.ToString();
            }

            /// <summary>
            /// Returns whatever the app settings hold under the production key name; a missing
            /// setting gives null.
            /// </summary>
            static string RaygunKey() {

                string key;
                key = ConfigurationManager.AppSettings[_productionKey];
                return key;
            }

            /// <summary>
            /// Uses the exception's own trace. An exception that was never thrown has a null
            /// StackTrace, and BuildMessage then keeps the trace Raygun built itself.
            /// </summary>
            public void SendRaygun(Exception exception, string message, Dictionary<string, object> customData,bool inBackground) {
                var stackTrace = exception.StackTrace;

                RaygunMessage = BuildMessage(exception, message, customData, stackTrace);

                SendOrSendInBackground(RaygunMessage, inBackground);
            }

            public void SendRaygun(string message, Dictionary<string, object> customData, bool inBackground) {
                // Skipping 2 frames leaves out this method and the ErrorNotifier.Send frame above it,
                // so the trace starts at the code that reported the error.
                var stackTrace = new StackTrace(2, true).ToString();
                customData["DebugEnvironmentStacktrace"] = true;
                // This exception is never thrown, so the trace text captured above is the report's
                // only location information.
                var exception = new Exception(message);

                RaygunMessage = BuildMessage(exception, message, customData, stackTrace);

                SendOrSendInBackground(RaygunMessage, inBackground);
            }

            private void SendOrSendInBackground(RaygunMessage raygunMessage, bool inBackground) {
                if (inBackground) {
                    SendInBackground(raygunMessage);
                } else {
                    Send(raygunMessage);
                }
            }

            public void SendInBackground(Exception exception, string message, Dictionary<string, object> customData) {
                var stackTrace = exception.StackTrace;
                SendInBackground(BuildMessage(exception, message, customData, stackTrace));
            }

            public void SendInBackground(string message, Dictionary<string, object> customData) {
                // Skips three frames: this method and the two callers above it.
                var stackTrace = new StackTrace(3, true).ToString();
                SendInBackground(BuildMessage(new Exception(message), message, customData, stackTrace));
            }

            /// <summary>
            /// Sets Message again and passes no tags to the base builder. It then replaces the
            /// error's stack trace with the parsed lines whenever trace text is given.
            /// </summary>
            internal RaygunMessage BuildMessage(Exception exception, string message, Dictionary<string, object> customData,string stackTrace) {
                if (customData == null) {
                    customData = new Dictionary<string, object>();
                }
                customData["Message"] = message;
                var raygunMessage = base.BuildMessage(exception, null, customData);

                if (stackTrace != null) {
                    raygunMessage.Details.Error.StackTrace = CreateRaygunStackTrace(stackTrace);
                }
                return raygunMessage;
            }

            internal RaygunErrorStackTraceLineMessage[] CreateRaygunStackTrace(string stackTrace) {
                // Each frame line is mapped by trying the file-and-line pattern, then the bare
                // class-and-method pattern, then a placeholder.
                return stackTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                    .Where(s => s.StartsWith("   at ")) // Skip over non-stack lines
                    .Select(s => {
                        var match = Regex.Match(s, @"^ *at (?<classname>.*)\.(?<methodname>.*) in .*\\(?<filename>.*):line (?<linenumber>[0-9]*)");
                        if (match.Success) {
                            return new RaygunErrorStackTraceLineMessage {
                                MethodName = match.Groups["methodname"].Value,
                                LineNumber = Convert.ToInt32(match.Groups["linenumber"].Value),
                                FileName = match.Groups["filename"].Value,
                                ClassName = match.Groups["classname"].Value,
                            };
                        }

                        // Frames without file information, as for code run without symbols: "   at
                        // App.Installer.Run()" gives class App.Installer and method Run().
                        match = Regex.Match(s, @"^ *at (?<classname>.*)\.(?<methodname>.*)");
                        if (match.Success) {
                            return new RaygunErrorStackTraceLineMessage {
                                MethodName = match.Groups["methodname"].Value,
                                ClassName = match.Groups["classname"].Value,
                            };
                        }

                        // Reached only for a frame line with no dot after "at ".
                        return new RaygunErrorStackTraceLineMessage {
                            MethodName = "<unknown>"
                        };
                    })
                    .ToArray();
            }
        }
    }
}
