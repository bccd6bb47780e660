using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using System.IO;
using System.Xml.Serialization;
using DALRIZO.Realtime.ClientInterface.DataContracts.Faults;
using System.ServiceModel.Discovery;

namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
  /// <summary>
  /// REST service interface to browse Realtime connections, for monitoring purposes. 
  /// There is no subscription option here, since it must be 
  /// possible for queries to be performed by a web browser using REST, where duplex service communication is not supported.
  /// </summary>
  /// <remarks>Minimum required Binding/Behavior configuration for this service contract : webHttpBinding and webHttp</remarks>
  [ServiceContract(Name = "RestCollectorService", SessionMode = SessionMode.NotAllowed, Namespace = DALRIZOServiceContractAttribute.Namespace)]
  public interface IRestCollectorService 
  {
    /// <summary>
    /// Get Available Realtime connections
    /// </summary>
    /// <returns>Enumerable of available realtime connections</returns>
    [WebGet(UriTemplate="connections")]
    [OperationContract]
    IList<ConnectionInfo> GetAvailableConnections();
    
    /// <summary>
    /// Get information of the connection, to determine what available measurements sensors are available on the connection
    /// </summary>
    /// <param name="connectionId">Id of connection</param>
    /// <returns>Information of configured sensors and measurements</returns>
    [WebGet(UriTemplate = "{connectionId}/info")]
    [OperationContract]
    ConnectionInfo GetConnectionInfo(string connectionId);

    

    /// <summary>
    /// Get or create a constructed message from connection, include only selected sensors and measurements, and specified number of samples
    /// </summary>
    /// <param name="connectionId">Id of connection</param>
    /// <returns>Data message with selected sensors and measurements and last collected samples</returns>
    [WebGet(UriTemplate = "{connectionId}", ResponseFormat = WebMessageFormat.Json)]
    [OperationContract]
    DataMessage GetLatestDataMessage(string connectionId);


    /// <summary>
    /// Returns an HTML page as a raw stream so a web browser can show the connection list directly.
    /// </summary>
    [WebGet(UriTemplate="connections/html")]
    [OperationContract]
    Stream GetAvailableConnectionsAsHtml();



    /// <summary>
    /// Returns the latest data of one connection as an HTML page for a browser.
    /// </summary>
    [WebGet(UriTemplate="{connectionId}/html")]
    [OperationContract]
    Stream GetLatestAsHtml(string connectionId);


    /// <summary>
    /// Returns a chart for one sensor parameter; sensorId and parameterId come from the query
    /// string and may be missing, in which case they arrive as null.
    /// </summary>
    [WebGet(UriTemplate="{connectionId}/chart?sensorId={sensorId}&parameterId={parameterId}")]
    [OperationContract]
    Stream GetChart(string connectionId, string sensorId, string parameterId);
  }

  
}
