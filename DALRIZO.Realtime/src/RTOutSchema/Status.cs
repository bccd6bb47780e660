using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace DALRIZO.Realtime.RTOutSchema
{
    /// <summary>
    /// Class that represents a real time command response protocol status.
    /// </summary>
    [ImmutableObject(true)]
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public sealed class Status
    {
        #region Public static properties.

        /// <summary>Unknown status. Should never be used in protocol responses.</summary>
        public static readonly Status Unknown;
        /// <summary>Ok, no errors.</summary>
        public static readonly Status Ok;
        /// <summary>None.</summary>
        public static readonly Status None;
        /// <summary>Error, flashing error.</summary>
        public static readonly Status FlashError;
        /// <summary>Error, corrupt configuration.</summary>
        public static readonly Status CorruptConfigError;
        /// <summary>Error, in progress.</summary>
        public static readonly Status InProgressError;
        /// <summary>Error, syntax eror.</summary>
        public static readonly Status SyntaxError;
        /// <summary>Error, parameter error.</summary>
        public static readonly Status ParameterError;
        /// <summary>Error, property error.</summary>
        public static readonly Status PropertyError;
        /// <summary>Warning, watchdog trigger detected.</summary>
        public static readonly Status WatchDogDetectedWarning;
        /// <summary>Warning, node reset detected.</summary>
        public static readonly Status ResetDetectedWarning;
        /// <summary>Parameter warning.</summary>
        public static readonly Status ParameterWarning;
        /// <summary>Error, logger command timeout.</summary>
        public static readonly Status LoggerCommandTimeOutError;
        /// <summary>Error, logger request measure.</summary>
        public static readonly Status LoggerRequestMeasureError;
        /// <summary>Error, logger Wait for measure.</summary>
        public static readonly Status LoggerWaitForMeasureError;
        /// <summary>Error, logger Wait for measure timeout.</summary>
        public static readonly Status LoggerWaitForMeasureTimeOutError;
        /// <summary>Error, logger buffer error.</summary>
        public static readonly Status LoggerBufferError;
        /// <summary>Error, logger command reply error.</summary>
        public static readonly Status LoggerCommandReplyError;
        /// <summary>Error, logger convert parameter error.</summary>
        public static readonly Status LoggerConvertParameterError;
        /// <summary>Error, logger copy data error.</summary>
        public static readonly Status LoggerCopyDataError;
        /// <summary>Error, logger parser error.</summary>
        public static readonly Status LoggerParserError;
        /// <summary>Error, parameter invalid vector.</summary>
        public static readonly Status ParameterInvalidVectorError;
        /// <summary>Error, parameter access error.</summary>
        public static readonly Status ParameterAccessError;
        /// <summary>Error, parameter request timeout.</summary>
        public static readonly Status ParameterRequestTimeOutError;
        /// <summary>Error, parameter not valid.</summary>
        public static readonly Status ParameterNotValidError;
        /// <summary>Error, parameter copy data error.</summary>
        public static readonly Status ParameterCopyDataError;
        /// <summary>Warning, parameter out of measurement range.</summary>
        public static readonly Status ParameterOutOfMeasureRangeWarning;
        /// <summary>Warning, parameter out of calibration range.</summary>
        public static readonly Status ParameterOutOfCalibRangeWarning;
        /// <summary>Warning, parameter reduced quality.</summary>
        public static readonly Status ParameterReducedQualityWarning;
        /// <summary>Warning, parameter not ready.</summary>
        public static readonly Status ParameterNotReadyWarning;
        /// <summary>Warning, parameter not implemented.</summary>
        public static readonly Status ParameterNotImplementedWarning;
        /// <summary>Error, property invalid vector.</summary>
        public static readonly Status PropertyInvalidVectorError;
        /// <summary>Error, property is invalid.</summary>
        public static readonly Status PropertyInvalidPropertyError;
        /// <summary>Error, property access error.</summary>
        public static readonly Status PropertyAccessError;
        /// <summary>Error, property data type error.</summary>
        public static readonly Status PropertyTypeError;
        /// <summary>Error, property argument error.</summary>
        public static readonly Status PropertyArgumentError;
        /// <summary>Error, property checksum error.</summary>
        public static readonly Status PropertyChecksumError;
        /// <summary>Error, property out of range.</summary>
        public static readonly Status PropertyOutOfRangeError;
        #endregion

        /// <summary>
        /// Lookup from protocol code to the shared instance, filled once by the static constructor
        /// and never changed afterwards, so callers get the same object for a code every time.
        /// </summary>
        private static readonly Dictionary<int, Status> AvailableInstances;

        #region Properties.

        /// <summary>
        /// Gets the real time command response protocol status code.
        /// </summary>
        [DataMember]
        public int Code { get; private set; }
        /// <summary>
        /// Gets the real time command response protocol status level.
        /// </summary>
        [DataMember]
        public EStatusLevel Level { get; private set; }
        /// <summary>
        /// Gets the real time command response protocol status description.
        /// </summary>
        [DataMember]
        public string Description { get; private set; }

        #endregion

        /// <summary>
        /// Private so that the set of statuses stays closed: every instance is one of the static
        /// fields, and reference equality between statuses holds.
        /// </summary>
        Status(int code, EStatusLevel level, string description)
        {
            Code = code;
            Level = level;
            Description = description;
        }

        /// <summary>
        /// The static fields must all be assigned before the lookup is built; moving the dictionary
        /// setup above them would add null entries and fail on the first Code access.
        /// </summary>
        static Status()
        {
            // initialize static instances
            Unknown = new Status(255, EStatusLevel.Error, "Unknown error");
            // Codes are grouped in ranges: 0-7 general, 16-18 general warnings, 33-41 logger,
            // 65-69 and 81-85 parameter, 97-103 property, with 255 reserved for Unknown.
            Ok = new Status(0, EStatusLevel.Ok, "OK");
            None = new Status(1, EStatusLevel.Ok, "None");
            FlashError = new Status(2, EStatusLevel.Error, "Flashing error");
            CorruptConfigError = new Status(3, EStatusLevel.Error, "Error, corrupt configuration");
            InProgressError = new Status(4, EStatusLevel.Error, "In progress");
            SyntaxError = new Status(5, EStatusLevel.Error, "Syntax error");
            ParameterError = new Status(6, EStatusLevel.Error, "Parameter error");
            PropertyError = new Status(7, EStatusLevel.Error, "Property error");

            // Warnings
            WatchDogDetectedWarning = new Status(16, EStatusLevel.Warning, "Warning, watchdog detected");
            ResetDetectedWarning = new Status(17, EStatusLevel.Warning, "Warning, reset detected");
            ParameterWarning = new Status(18, EStatusLevel.Warning, "Parameter warning");

            // Logger
            LoggerCommandTimeOutError = new Status(33, EStatusLevel.Error, "Error, command timeout");
            LoggerRequestMeasureError = new Status(34, EStatusLevel.Error, "Error, request measurement command failed");
            LoggerWaitForMeasureError = new Status(35, EStatusLevel.Error, "Error, get measurement command failed");
            LoggerWaitForMeasureTimeOutError = new Status(36, EStatusLevel.Error, "Error, get measurement command timeout");
            LoggerBufferError = new Status(37, EStatusLevel.Error, "Error, buffer error");
            LoggerCommandReplyError = new Status(38, EStatusLevel.Error, "Error, command reply error");
            LoggerConvertParameterError = new Status(39, EStatusLevel.Error, "Error, convert parameter error");
            LoggerCopyDataError = new Status(40, EStatusLevel.Error, "Error, copy data error");
            LoggerParserError = new Status(41, EStatusLevel.Error, "Error, parse error");

            // Parameter
            ParameterInvalidVectorError = new Status(65, EStatusLevel.Error, "Error, invalid vector");
            ParameterAccessError = new Status(66, EStatusLevel.Error, "Error, access error");
            ParameterRequestTimeOutError = new Status(67, EStatusLevel.Error, "Error, request timeout");
            ParameterNotValidError = new Status(68, EStatusLevel.Error, "Error, not valid");
            ParameterCopyDataError = new Status(69, EStatusLevel.Error, "Error, copy data error");

            // Parameter warnings
            ParameterOutOfMeasureRangeWarning = new Status(81, EStatusLevel.Warning, "Warning, out of measurement range");
            ParameterOutOfCalibRangeWarning = new Status(82, EStatusLevel.Warning, "Warning, out of calibration range");
            ParameterReducedQualityWarning = new Status(83, EStatusLevel.Warning, "Warning, reduced quality");
            ParameterNotReadyWarning = new Status(84, EStatusLevel.Warning, "Warning, not ready");
            ParameterNotImplementedWarning = new Status(85, EStatusLevel.Warning, "Warning, not implemented");

            // Property
            PropertyInvalidVectorError = new Status(97, EStatusLevel.Error, "Error, invalid vector");
            PropertyInvalidPropertyError = new Status(98, EStatusLevel.Error, "Error, invalid property");
            PropertyAccessError = new Status(99, EStatusLevel.Error, "Error, access error");
            PropertyTypeError = new Status(100, EStatusLevel.Error, "Error, data type error");
            PropertyArgumentError = new Status(101, EStatusLevel.Error, "Error, argument error");
            PropertyChecksumError = new Status(102, EStatusLevel.Error, "Error, checksum error");
            PropertyOutOfRangeError = new Status(103, EStatusLevel.Error, "Error, out of range");

            // initialize static collection of instances
            Dictionary<int, Status> available = new Dictionary<int, Status>();
            // Every status has to be listed here or GetByCode returns null for its code. A
            // repeated code makes Dictionary.Add throw, and since that happens in the type
            // initializer, every later use of Status throws TypeInitializationException.
            AddToAvailableCollection(available, Unknown, Ok, None);
            AddToAvailableCollection(available, FlashError, CorruptConfigError, InProgressError, SyntaxError, ParameterError, PropertyError);
            AddToAvailableCollection(available, ParameterWarning, WatchDogDetectedWarning, ResetDetectedWarning);
            AddToAvailableCollection(available, LoggerCommandTimeOutError, LoggerRequestMeasureError, LoggerWaitForMeasureError, LoggerWaitForMeasureTimeOutError, LoggerBufferError, LoggerCommandReplyError, LoggerConvertParameterError, LoggerCopyDataError, LoggerParserError);
            AddToAvailableCollection(available, ParameterInvalidVectorError, ParameterAccessError,
                ParameterRequestTimeOutError, ParameterNotValidError, ParameterCopyDataError);
            AddToAvailableCollection(available, ParameterOutOfMeasureRangeWarning, ParameterOutOfCalibRangeWarning,
                ParameterReducedQualityWarning, ParameterNotReadyWarning, ParameterNotImplementedWarning);
            AddToAvailableCollection(available, PropertyInvalidVectorError, PropertyInvalidPropertyError,
                PropertyAccessError, PropertyTypeError, PropertyArgumentError, PropertyChecksumError,
                PropertyOutOfRangeError);
            // Copied into a fresh dictionary that is only read afterwards, so lookups from several
            // threads need no lock.
            AvailableInstances = new Dictionary<int, Status>(available);
        }

        /// <summary>
        /// Returns a boolean indicating whether a protocol status code is defined.
        /// </summary>
        /// <param name="code">The real time status code.</param>
        /// <returns>Returns <c>true</c> if the protocol status code is defined otherwise <c>false</c>.</returns>
        public static bool CodeIsDefined(int code)
        {
            // Unknown (255) counts as defined, so a device that sends 255 gets the Unknown
            // instance instead of null.
            return AvailableInstances.ContainsKey(code);
        }

        /// <summary>
        /// Gets the real time status whith the given protocol status code.
        /// </summary>
        /// <param name="code">The real time status code.</param>
        /// <returns>Returns <c>null</c> if the given code is not defined otherwise the defined real time status corresponding to the given expansion code.</returns>
        public static Status GetByCode(int code)
        {
            // Undefined codes give null instead of Unknown, so callers have to handle null
            // themselves.
            if (!CodeIsDefined(code))
            {
                return null;
            }
            return AvailableInstances[code];
        }

        /// <summary>
        /// Takes the non-generic IDictionary, so Add boxes the int key; a duplicate code still
        /// throws ArgumentException.
        /// </summary>
        private static void AddToAvailableCollection(IDictionary dictionary, params Status[] errorCodes)
        {
            foreach (Status errorCode in errorCodes)
            {
                dictionary.Add(errorCode.Code, errorCode);
            }
        }
    }
}
