// Stand-in for renteBex.UI.exe: serves the remote API over net.tcp until ExitApp, or, started
// with /processfile, processes that one file and exits. Its state is its settings file.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace renteBex.UI
{
    public static class Program
    {
        /// <summary>
        /// The binding that renteBexRemoteServer.GetInterface builds, so that both sides match.
        /// </summary>
        public static NetTcpBinding Binding()
        {
            NetTcpBinding b = new NetTcpBinding();
            b.Security.Mode = SecurityMode.None;
            b.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
            b.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.None;
            b.OpenTimeout = TimeSpan.FromSeconds(30);
            b.CloseTimeout = TimeSpan.FromSeconds(30);
            b.SendTimeout = TimeSpan.FromSeconds(30);
            b.ReceiveTimeout = TimeSpan.FromSeconds(30);
            b.TransferMode = TransferMode.Buffered;
            b.TransactionFlow = false;
            return b;
        }

        /// <summary>
        /// Opens the service at net.tcp://localhost:{14321 + session id}/renteBexNET; throws when
        /// the port is taken.
        /// </summary>
        public static ServiceHost Open(Service service)
        {
            int port = 14321 + System.Diagnostics.Process.GetCurrentProcess().SessionId;
            var host = new ServiceHost(service);
            // The transaction-flow element carries nothing here (TransactionFlow is off). Under Mono
            // its listener waits for each connection with a ten-minute default, not the binding's 30
            // seconds, and Mono's TCP listener now and then leaves a connection waiting until that
            // wait ends: about one full test run in three hung in a call for minutes.
            var binding = new CustomBinding(Binding());
            binding.Elements.Remove<TransactionFlowBindingElement>();
            host.AddServiceEndpoint(typeof(renteBex.Interface.ServiceReference1.IiPaperWebService), binding, string.Format("net.tcp://localhost:{0}/renteBexNET", port));
            host.Open();
            return host;
        }

        private static string Argument(string[] args, string name)
        {
            foreach (string a in args)
                if (a.StartsWith("/" + name + "=", StringComparison.OrdinalIgnoreCase))
                    return a.Substring(name.Length + 2).Trim('"');
            return null;
        }

        public static int Main(string[] args)
        {
            var service = new Service(Argument(args, "configreadonly") == "1");
            string config = Argument(args, "configfile");
            if (config != null && !service.ImportSettings(config)) return 2;
            string pdf = Argument(args, "processfile");
            if (pdf != null)
                return service.ProcessNow(pdf, "") ? 0 : 1;
            ServiceHost host;
            try
            {
                host = Open(service);
            }
            catch
            {
                // Another copy already serves this session.
                return 0;
            }
            service.Exited.WaitOne();
            try { host.Close(); } catch { host.Abort(); }
            // Mono's shutdown after Main returns sometimes hangs for most of a minute.
            Environment.Exit(0);
            return 0;
        }
    }
}
