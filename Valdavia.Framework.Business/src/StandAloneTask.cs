/*
 * A JSON model for a task reply. With OptIn serialization only the properties marked JsonProperty,
 * "result" and "task_id", are read or written.
 */
using System;
using Newtonsoft.Json;


namespace Valdavia.Framework.Business
{
    [JsonObject(MemberSerialization.OptIn)]
    public class StandAloneTask
    {
        /// <summary>
        /// Result stays false when "result" is absent from the JSON.
        /// </summary>
        private bool _result = false;

        private String _taskId;

        [JsonProperty(PropertyName = "result")]
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }
        [JsonProperty(PropertyName = "task_id")]
        public string TaskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
    }
}
