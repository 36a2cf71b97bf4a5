/*
 * Turns ApiReturn objects into data-contract results for SOAP callers. The base converter copies
 * each output record into the serializable Records list, mapping OutputRecordType onto
 * WebResultOutputRecordType and flattening payloads to strings; the generic converter does the
 * same and also carries the typed Payload across.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ApiGenerator.Contracts.Objects;

namespace GenerationAttributes.Objects.SOAP
{
    [DataContract(Name = "WebServiceResultBase")]
    public class WebServiceResultBase
    {

        /// <summary>
        /// Walks apirtn.OutputRecords in order, so Records keeps the source order; the four checks
        /// test distinct values, so each record adds at most one entry.
        /// </summary>
        public static WebServiceResultBase ConvertFromApiReturn(ApiReturn apirtn)
        {
            WebServiceResultBase r = new WebServiceResultBase();

            foreach (ApiReturnOutputRecord t in apirtn.OutputRecords)
            {

                if (t.Type == OutputRecordType.Error)
                {
                    // An Exception payload becomes its ToString() text, including type, message
                    // and stack trace; any other payload is cast to string, so a payload of
                    // another type throws InvalidCastException and a null payload gives null text.
                    if (t.Payload is Exception)
                        r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Error, ((Exception)t.Payload).ToString()));
                    else
                        r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Error, (string)t.Payload));
                }

                if (t.Type == OutputRecordType.Verbose)
                {

                    // Non-error payloads are cast straight to string, with the same cast rules as
                    // the error branch.
                    r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Verbose, (string)t.Payload));
                }

                if (t.Type == OutputRecordType.Debug)
                {

                    r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Debug, (string)t.Payload));
                }

                if (t.Type == OutputRecordType.Warning)
                {

                    r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Warning, (string)t.Payload));
                }


            }
            return r;
        }
        /// <summary>
        /// Initialised inline, so an object built in code starts with an empty list that the
        /// converters append to.
        /// </summary>
        [DataMember]
        public List<WebResultOutputRecord> Records = new List<WebResultOutputRecord>();


    }


    /// <summary>
    /// {0} becomes the data contract name of T, giving each closed generic its own contract name.
    /// </summary>
    [DataContract(Name = "WebServiceResult{0}")]
    public class WebServiceResult<T> : WebServiceResultBase
    {

        public WebServiceResult()
        {

        }
        private T _payload;
        [DataMember]
        public T Payload { get { return _payload; } set { _payload = value; } }

        public WebServiceResult(T payload)
        {
            this.Payload = payload;
        }

        /// <summary>
        /// Sets Payload from apirtn first, then repeats the record mapping itself instead of
        /// calling the base converter, so a change to the mapping has to be made in both methods.
        /// </summary>
        public static WebServiceResult<T> ConvertFromApiReturn(ApiReturn<T> apirtn)
        {
            WebServiceResult<T> r = new WebServiceResult<T>(apirtn.Payload);

            foreach (ApiReturnOutputRecord t in apirtn.OutputRecords)
            {

                if (t.Type == OutputRecordType.Error)
                {
                    if (t.Payload is Exception)
                        r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Error, ((Exception)t.Payload).ToString()));
                    else
                        r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Error, (string)t.Payload));
                }

                if (t.Type == OutputRecordType.Verbose)
                {

                    r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Verbose, (string)t.Payload));
                }

                if (t.Type == OutputRecordType.Debug)
                {

                    r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Debug, (string)t.Payload));
                }

                if (t.Type == OutputRecordType.Warning)
                {

                    r.Records.Add(new WebResultOutputRecord(WebResultOutputRecordType.Warning, (string)t.Payload));
                }


            }


            return r;
        }

    }


    /// <summary>
    /// Copy of OutputRecordType used on the wire; EnumMember without a Value makes each member
    /// serialize under its own name.
    /// </summary>
    [DataContract]
    public enum WebResultOutputRecordType
    {
        [EnumMember]
        Debug,
        [EnumMember]
        Verbose,
        [EnumMember]
        Error,
        [EnumMember]
        Warning
    }
}
