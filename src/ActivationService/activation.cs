namespace ActivationTool.ActivationService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivationFaultCodes", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
    public enum ActivationFaultCodes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_INVALID = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_NOT_INITIALIZED = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_EXPIRED = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_REVOKED = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAX_ACTIVATION_REACHED = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DATABASE_ERROR = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TOO_MANY_FAILED_VALIDATIONS = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IP_BANNED = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEACTIVATION_NOT_ALLOWED = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LSAP_EXPIRED = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PRODUCT_KEY_MISMATCH = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REACTIVATION_FAILED = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_ACTIVE_ACTIVATIONS = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_FINGERPRINT_MATCHES = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LICENSE_GENERATION_ERROR = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ACTIVATION_FAILED_ERROR = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_MAC_ADDRESS = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_FINGERPRINT_FORMAT = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERMISSION_DENIED = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNKNOWN_ERROR = 19,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
    public partial class ActivationFaultException : object {
        
        private ActivationTool.ActivationService.ActivationFaultCodes CodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ActivationTool.ActivationService.ActivationFaultCodes Code {
            get {
                return this.CodeField;
            }
            set {
                this.CodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyClassAndVersions", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
    public partial class KeyClassAndVersions : object {
        
        private string ProductClassField;
        
        private string[] VersionsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductClass {
            get {
                return this.ProductClassField;
            }
            set {
                this.ProductClassField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Versions {
            get {
                return this.VersionsField;
            }
            set {
                this.VersionsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ActivationService.IActivationService")]
    public interface IActivationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/Activate", ReplyAction="http://tempuri.org/IActivationService/ActivateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/ActivateActivationFaultExceptionFault", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] Activate(string activationKey, string hostFingerprint, string macAddress, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/Activate2", ReplyAction="http://tempuri.org/IActivationService/Activate2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/Activate2ActivationFaultExceptionFault", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] Activate2(string activationKey, string productClass, string productVersion, string hostFingerprint, string macAddress, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/TestActivate2", ReplyAction="http://tempuri.org/IActivationService/TestActivate2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/TestActivate2ActivationFaultExceptionFault" +
            "", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] TestActivate2(string activationKey, string productClass, string productVersion, string hostFingerprint, string macAddress, string culture, string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/LookupProductClassAndVersions", ReplyAction="http://tempuri.org/IActivationService/LookupProductClassAndVersionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/LookupProductClassAndVersionsActivationFault" +
            "ExceptionFault", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        ActivationTool.ActivationService.KeyClassAndVersions LookupProductClassAndVersions(string activationKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/Reactivate", ReplyAction="http://tempuri.org/IActivationService/ReactivateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/ReactivateActivationFaultExceptionFault", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] Reactivate(string encryptedKey, string hostFingerprint, string macAddress, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/Deactivate", ReplyAction="http://tempuri.org/IActivationService/DeactivateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/DeactivateActivationFaultExceptionFault", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] Deactivate(string activationKey, string hostFingerprint, string macAddress, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/DeactivateWithEncryptedKey", ReplyAction="http://tempuri.org/IActivationService/DeactivateWithEncryptedKeyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/DeactivateWithEncryptedKeyActivationF" +
            "aultExceptionFault", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] DeactivateWithEncryptedKey(string activationKey, string hostFingerprint, string macAddress, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/Deactivate2", ReplyAction="http://tempuri.org/IActivationService/Deactivate2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/Deactivate2ActivationFaultExceptionFault" +
            "", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] Deactivate2(string activationKey, object[] hostFingerprints, string macAddress, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/DeactivateWithEncryptedKey2", ReplyAction="http://tempuri.org/IActivationService/DeactivateWithEncryptedKey2Respons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/DeactivateWithEncryptedKey2Activatio" +
            "nFaultExceptionFault", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] DeactivateWithEncryptedKey2(string activationKey, object[] hostFingerprints, string macAddress, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/GenerateKey", ReplyAction="http://tempuri.org/IActivationService/GenerateKeyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException), Action="http://tempuri.org/IActivationService/GenerateKeyActivationFaultExceptionFault" +
            "", Name="ActivationFaultException", Namespace="http://schemas.datacontract.org/2004/07/IxvaDorActivationWcfService")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.ActivationFaultCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivationTool.ActivationService.KeyClassAndVersions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] GenerateKey(string productroot, string serial, string companyid, string userid, string userhostaddress, string usagetype);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class ActivationServiceClient : System.ServiceModel.ClientBase<ActivationTool.ActivationService.IActivationService> {
        
        public ActivationServiceClient() {
        }
        
        public object[] Activate(string activationKey, string hostFingerprint, string macAddress, string culture) {
            return base.Channel.Activate(activationKey, hostFingerprint, macAddress, culture);
        }
        
        public object[] Activate2(string activationKey, string productClass, string productVersion, string hostFingerprint, string macAddress, string culture) {
            return base.Channel.Activate2(activationKey, productClass, productVersion, hostFingerprint, macAddress, culture);
        }
        
        public ActivationTool.ActivationService.KeyClassAndVersions LookupProductClassAndVersions(string activationKey) {
            return base.Channel.LookupProductClassAndVersions(activationKey);
        }
        
        public object[] Reactivate(string encryptedKey, string hostFingerprint, string macAddress, string culture) {
            return base.Channel.Reactivate(encryptedKey, hostFingerprint, macAddress, culture);
        }
    }
}
