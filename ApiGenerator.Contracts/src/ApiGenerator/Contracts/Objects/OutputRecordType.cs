/*
 * Output record categories; WebServiceResult maps each one to the matching web record type.
 */
using System;

namespace ApiGenerator.Contracts.Objects
{
    [Serializable]
    public enum OutputRecordType
    {
        Debug,
        Verbose,
        Error,
        Warning
    }
}
