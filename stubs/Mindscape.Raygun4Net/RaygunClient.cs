// Stands in for Mindscape.Raygun4Net's RaygunClient: builds the message but sends nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using Mindscape.Raygun4Net.Messages;

namespace Mindscape.Raygun4Net
{
    /// <summary>
    /// Crash-report client; no report leaves the machine.
    /// </summary>
    public class RaygunClient
    {
        public RaygunClient(string apiKey)
        {
        }

        public string ApplicationVersion { get; set; }

        public void Send(RaygunMessage raygunMessage)
        {
        }

        public void SendInBackground(RaygunMessage raygunMessage)
        {
        }

        protected RaygunMessage BuildMessage(Exception exception, IList<string> tags, IDictionary userCustomData)
        {
            return new RaygunMessage { Details = new RaygunMessageDetails { Error = new RaygunErrorMessage() } };
        }
    }
}
