/*
 * Groups a message's resource name, action, JSON method, response object and unsigned error code
 * into one argument object. All five values are assigned only in the constructor and have no
 * public setters. None of them is checked, so any may be null or zero.
 */
using Common.Hardware;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Events;
using System;

namespace Common.Business.ManagersArgs
{
    class ManagerArgsCheckForError : ManagerArgsBase
    {
        public ManagerArgsCheckForError(string resource, string action, JsonMethod method, JObject response, uint error)
        {
            this.Resource = resource;
            this.Action = action;
            this.Method = method;
            this.Response = response;
            this.Error = error;
        }

        public string Resource { get; private set; }

        public string Action { get; private set; }

        public JsonMethod Method { get; private set; }

        public JObject Response { get; private set; }

        public uint Error { get; private set; }

    }
}
