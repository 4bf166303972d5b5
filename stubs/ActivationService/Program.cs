// STAND-IN for the activation server, which is a licence server and can't be had here.
// It hosts IActivationService at the address in src/App.config, prints each request it
// receives and refuses every one with an ActivationFaultException. It never returns a license
// or key info, and no option or setting makes it.
namespace ActivationTool.ActivationService.Stub
{
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
    internal class RefusingActivationService : IActivationService
    {
        static T Refuse<T>(string operation, params object[] args)
        {
            string request = string.Format("{0}({1})", operation, string.Join(", ", args));
            System.Console.WriteLine(request);
            throw new System.ServiceModel.FaultException<ActivationFaultException>(
                new ActivationFaultException { Code = ActivationFaultCodes.PERMISSION_DENIED },
                "This stand-in activation server refuses every activation. Request: " + request);
        }

        public object[] Activate(string activationKey, string hostFingerprint, string macAddress, string culture)
        {
            return Refuse<object[]>("Activate", activationKey, hostFingerprint, macAddress, culture);
        }

        public object[] Activate2(string activationKey, string productClass, string productVersion, string hostFingerprint, string macAddress, string culture)
        {
            return Refuse<object[]>("Activate2", activationKey, productClass, productVersion, hostFingerprint, macAddress, culture);
        }

        public object[] TestActivate2(string activationKey, string productClass, string productVersion, string hostFingerprint, string macAddress, string culture, string login)
        {
            return Refuse<object[]>("TestActivate2", activationKey, productClass, productVersion, hostFingerprint, macAddress, culture, login);
        }

        public KeyClassAndVersions LookupProductClassAndVersions(string activationKey)
        {
            return Refuse<KeyClassAndVersions>("LookupProductClassAndVersions", activationKey);
        }

        public object[] Reactivate(string encryptedKey, string hostFingerprint, string macAddress, string culture)
        {
            return Refuse<object[]>("Reactivate", encryptedKey, hostFingerprint, macAddress, culture);
        }

        public object[] Deactivate(string activationKey, string hostFingerprint, string macAddress, string culture)
        {
            return Refuse<object[]>("Deactivate", activationKey, hostFingerprint, macAddress, culture);
        }

        public object[] DeactivateWithEncryptedKey(string activationKey, string hostFingerprint, string macAddress, string culture)
        {
            return Refuse<object[]>("DeactivateWithEncryptedKey", activationKey, hostFingerprint, macAddress, culture);
        }

        public object[] Deactivate2(string activationKey, object[] hostFingerprints, string macAddress, string culture)
        {
            return Refuse<object[]>("Deactivate2", activationKey, string.Join(" ", hostFingerprints), macAddress, culture);
        }

        public object[] DeactivateWithEncryptedKey2(string activationKey, object[] hostFingerprints, string macAddress, string culture)
        {
            return Refuse<object[]>("DeactivateWithEncryptedKey2", activationKey, string.Join(" ", hostFingerprints), macAddress, culture);
        }

        public object[] GenerateKey(string productroot, string serial, string companyid, string userid, string userhostaddress, string usagetype)
        {
            return Refuse<object[]>("GenerateKey", productroot, serial, companyid, userid, userhostaddress, usagetype);
        }
    }

    internal static class Program
    {
        static void Main()
        {
            System.Uri address = new System.Uri("http://localhost:8731/ActivationService");
            using (System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(typeof(RefusingActivationService), address))
            {
                host.AddServiceEndpoint(typeof(IActivationService), new System.ServiceModel.BasicHttpBinding(), "");
                host.Open();
                System.Console.WriteLine("Stand-in activation server at {0}: it refuses every request.", address);
                // Runs until it is stopped; it reads no input, so it can run in the background.
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
