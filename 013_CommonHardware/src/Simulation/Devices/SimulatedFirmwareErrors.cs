/*
 * Builds canned error_handler JSON replies for the simulated firmware from an error table supplied
 * at construction. GetAll lists every table entry, GetActive always reports an empty error list,
 * and GetActiveErrorJsonMessage wraps a single given error as an ASYNC get_active message.
 * Timestamps are milliseconds since the instance was created, cast to int. AddError appends to the
 * same table object that GetAll later reads.
 */
using Common.Hardware.Interfaces.Commands;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Simulation.Interfaces;
using Common.Services.Errors;
using System;
using System.Collections.Generic;
using Common.Utilities;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Helpers;

namespace Common.Hardware.Simulation.Devices
{
    public class SimulatedFirmwareErrors: ISimulatedFirmwareErrors
    {
        private readonly IDictionary<uint,Error> _firmwareErrorTable;
        private readonly DateTime _startDateTime;
        public SimulatedFirmwareErrors(IDictionary<uint,Error> firmwareErrorTable)
        {
            _firmwareErrorTable = firmwareErrorTable;
            _startDateTime = DateTime.Now;
        }

        public JObject GetAll(IJsonResponseMessage responseMessage)
        {
            var errorsJson = new JObject();

            var responseJson = new JObject();
            responseJson["resource"] = responseMessage.Resource;
            responseJson["action"] = responseMessage.Action;
            responseJson["method"] = responseMessage.Method.ToDescription();
            // Unlike GetActive, this reply has no async or async_id fields even when the request
            // was async, and error is always 0.
            responseJson["error"] = 0;
            var errors = new JArray();
            // Table keys are ignored; each entry contributes only its Code and Description, with
            // the other fields fixed (level 8, thrown once, not cleared).
            foreach(var errorInfo in _firmwareErrorTable)
            {
                var error = new JObject();
                error["code"] = errorInfo.Value.Code;
                error["desc"] = errorInfo.Value.Description;
                error["level"] = 8;
                error["times_thrown"] = 1;
                error["file"] = "error.h";
                error["function"] = "";
                error["line"] = 0;
                error["extra_info"] = "";
                // DateTime.Now is read per entry, so entries in one reply can carry slightly
                // different timestamps.
                error["timestamp"] = (int)DateTime.Now.Subtract(_startDateTime).TotalMilliseconds;
                error["cleared"] = false;
                errors.Add(error);
            }
            errorsJson["errors"] = errors;
            responseJson["response"] = errorsJson;
            return responseJson;
        }

        public JObject GetActive(IJsonResponseMessage responseMessage)
        {
            var responseJson = new JObject();

            var initialResponseJson = new JObject();
            initialResponseJson["resource"] = responseMessage.Resource;
            initialResponseJson["action"] = responseMessage.Action;
            initialResponseJson["method"] = responseMessage.Method.ToDescription();
            // async and async_id are written only for async requests; a sync reply omits async
            // entirely instead of writing false.
            if(responseMessage.Async)
                initialResponseJson["async"] = responseMessage.Async;


            var errors = new JArray();

            responseJson["errors"] = errors;
            initialResponseJson["response"] = responseJson;
            if (responseMessage.Async)
                initialResponseJson["async_id"] = responseMessage.AsyncId;
            initialResponseJson["error"] = 0;
            return initialResponseJson;
        }

        public JObject GetActiveErrorJsonMessage(uint error, string description)
        {
            var result = new JObject()
            {
                ["resource"] = "error_handler",
                ["action"] = "get_active",
                ["method"] = "ASYNC",
            };

            var response = new JObject();

            var errors = new JArray();

            // Unlike GetAll entries, this one uses level 32 and fixed source-location fields
            // around the caller's code and description.
            var errorResponse = new JObject()
            {
                ["code"] = error,
                ["desc"] = description,
                ["level"] = 32,
                ["times_thrown"] = 1,
                ["file"] = "../src/solvato/hw/devices/devices.c",
                ["function"] = "_devices_thread_entry",
                ["line"] = 430,
                ["extra_info"] = "",
                ["timestamp"] = (int)DateTime.Now.Subtract(_startDateTime).TotalMilliseconds,
                ["cleared"] = false
            };
            errors.Add(errorResponse);
            response["errors"] = errors;

            result["response"] = response;
            return result;
        }

        public void AddError(uint errId)
        {
            // The new key is the table's current Count, e.g. 3 for a table keyed 0, 1, 2. If that
            // key already exists, which can happen when keys are not consecutive from 0, a
            // Dictionary throws ArgumentException. The description is "fake" followed by the code.
            _firmwareErrorTable.Add((uint) _firmwareErrorTable.Count, new Error(errId, $"fake {errId}", null));
        }
    }
}
