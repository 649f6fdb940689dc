namespace WP7Weather.Bing
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.ServiceModel;


    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://dev.virtualearth.net/webservices/v1/geocode/contracts", ConfigurationName="Bing.IGeocodeService")]
    public interface IGeocodeService
    {
        [OperationContractAttribute(AsyncPattern=true, Action="http://dev.virtualearth.net/webservices/v1/geocode/contracts/IGeocodeService/Geocode" +
            "", ReplyAction="http://dev.virtualearth.net/webservices/v1/geocode/contracts/IGeocodeService/GeocodeRespo" +
            "nse")]
        [FaultContractAttribute(typeof(ResponseSummary), Action="http://dev.virtualearth.net/webservices/v1/geocode/contracts/IGeocodeService/Geocode" +
            "ResponseSummaryFault", Name="ResponseSummary", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
        System.IAsyncResult BeginGeocode(GeocodeRequest request, System.AsyncCallback callback, object asyncState);
        
        GeocodeResponse EndGeocode(System.IAsyncResult result);
        
        [FaultContractAttribute(typeof(ResponseSummary), Action="http://dev.virtualearth.net/webservices/v1/geocode/contracts/IGeocodeService/Reve" +
            "rseGeocodeResponseSummaryFault", Name="ResponseSummary", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
        [OperationContractAttribute(AsyncPattern=true, Action="http://dev.virtualearth.net/webservices/v1/geocode/contracts/IGeocodeService/Reve" +
            "rseGeocode", ReplyAction="http://dev.virtualearth.net/webservices/v1/geocode/contracts/IGeocodeService/Reve" +
            "rseGeocodeResponse")]
        System.IAsyncResult BeginReverseGeocode(ReverseGeocodeRequest request, System.AsyncCallback callback, object asyncState);
        
        GeocodeResponse EndReverseGeocode(System.IAsyncResult result);
    }
    
    [DataContractAttribute(Name="AuthenticationResultCode", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AuthenticationResultCode : int {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        NoCredentials = 1,
        
        [EnumMemberAttribute()]
        ValidCredentials = 2,
        
        [EnumMemberAttribute()]
        InvalidCredentials = 3,
        
        [EnumMemberAttribute()]
        CredentialsExpired = 4,
        
        [EnumMemberAttribute()]
        NotAuthorized = 7,
    }
    
    [DataContractAttribute(Name="Confidence", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum Confidence : int {
        
        [EnumMemberAttribute()]
        High = 0,
        
        [EnumMemberAttribute()]
        Medium = 1,
        
        [EnumMemberAttribute()]
        Low = 2,
    }
    
    [DataContractAttribute(Name="DeviceType", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum DeviceType : int {
        
        [EnumMemberAttribute()]
        Desktop = 0,
        
        [EnumMemberAttribute()]
        Mobile = 1,
    }
    
    [DataContractAttribute(Name="DistanceUnit", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum DistanceUnit : int {
        
        [EnumMemberAttribute()]
        Kilometer = 0,
        
        [EnumMemberAttribute()]
        Mile = 1,
    }
    
    [DataContractAttribute(Name="ResponseStatusCode", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ResponseStatusCode : int {
        
        [EnumMemberAttribute()]
        Success = 0,
        
        [EnumMemberAttribute()]
        BadRequest = 1,
        
        [EnumMemberAttribute()]
        ServerError = 2,
    }
    
    [DataContractAttribute(Name="GeocodeRequest", Namespace="http://dev.virtualearth.net/webservices/v1/geocode")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class GeocodeRequest : object {
    }
    
    [DataContractAttribute(Name="ReverseGeocodeRequest", Namespace="http://dev.virtualearth.net/webservices/v1/geocode")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class ReverseGeocodeRequest : object {
        
        [DataMemberAttribute()]
        public Credentials Credentials { get; set; }
        
        [DataMemberAttribute()]
        public GeocodeLocation Location { get; set; }
    }
    
    [DataContractAttribute(Name="GeocodeResponse", Namespace="http://dev.virtualearth.net/webservices/v1/geocode")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class GeocodeResponse : object {
        
        [DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<GeocodeResult> Results { get; set; }
    }
    
    [DataContractAttribute(Name="GeocodeResult", Namespace="http://dev.virtualearth.net/webservices/v1/geocode")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class GeocodeResult : object {
        
        [DataMemberAttribute()]
        public Address Address { get; set; }
    }
    
    [DataContractAttribute(Name="Address", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class Address : object {
        
        [DataMemberAttribute()]
        public string Locality { get; set; }
    }
    
    [DataContractAttribute(Name="GeocodeLocation", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class GeocodeLocation : object {
        
        [DataMemberAttribute()]
        public double Latitude { get; set; }
        
        [DataMemberAttribute()]
        public double Longitude { get; set; }
    }
    
    [DataContractAttribute(Name="Credentials", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class Credentials : object {
        
        [DataMemberAttribute()]
        public string ApplicationId { get; set; }
    }
    
    [DataContractAttribute(Name="ResponseSummary", Namespace="http://dev.virtualearth.net/webservices/v1/common")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public partial class ResponseSummary : object {
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ReverseGeocodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ReverseGeocodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GeocodeResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((GeocodeResponse)(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GeocodeServiceClient : ClientBase<IGeocodeService> {
        
        public GeocodeServiceClient(string endpointConfigurationName) : 
                base(GetBindingForEndpoint(endpointConfigurationName), new EndpointAddress("http://dev.virtualearth.net/webservices/v1/geocodeservice/GeocodeService.svc")) {
        }
        
        public event System.EventHandler<ReverseGeocodeCompletedEventArgs> ReverseGeocodeCompleted;
        
        public void ReverseGeocodeAsync(ReverseGeocodeRequest request) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => this.Channel.BeginReverseGeocode(((ReverseGeocodeRequest)(inValues[0])), callback, asyncState),
                new object[] { request },
                result => new object[] { this.Channel.EndReverseGeocode(result) },
                state => {
                    InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                    if ((this.ReverseGeocodeCompleted != null)) {
                        this.ReverseGeocodeCompleted(this, new ReverseGeocodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                    }
                },
                null);
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(string endpointConfigurationName) {
            if ((endpointConfigurationName != "BasicHttpBinding_IGeocodeService")) {
                throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfigurationName));
            }
            return new BasicHttpBinding();
        }
    }
}
