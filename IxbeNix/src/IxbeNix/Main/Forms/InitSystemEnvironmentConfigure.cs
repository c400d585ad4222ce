using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Mono.Security.X509;
using X509Store = System.Security.Cryptography.X509Certificates.X509Store;
using X509Certificate = Mono.Security.X509.X509Certificate;

namespace IxbeNix.Main.Forms
{
    /// <summary>
    /// First-start set-up of the system environment: puts the TORRINOR certificate into the
    /// personal and root stores of the user and of the machine, where Check_X509Certificate looks
    /// for it, then closes.
    /// </summary>
    public partial class InitSystemEnvironmentConfigure : Form
    {
        private Label labelStatus;

        public InitSystemEnvironmentConfigure()
        {
            labelStatus = new Label { Text = "Configuring system environment: installing certificates...", Location = new Point(20, 25), AutoSize = true };
            Controls.Add(labelStatus);
            ClientSize = new Size(420, 75);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Init System Environment Configure";
            Shown += (s, e) => { Refresh(); Install_Certificates(); Close(); };
        }

        /// <summary>Creates the self-signed TORRINOR certificate and adds it to the four stores.</summary>
        public static void Install_Certificates()
        {
            RSA key = new RSACryptoServiceProvider(2048);
            X509CertificateBuilder builder = new X509CertificateBuilder(3);
            builder.SerialNumber = Guid.NewGuid().ToByteArray();
            builder.IssuerName = "CN=TORRINOR";
            builder.SubjectName = "CN=TORRINOR";
            builder.NotBefore = DateTime.Now.AddDays(-1);
            builder.NotAfter = DateTime.Now.AddYears(20);
            builder.SubjectPublicKey = key;
            builder.Hash = "SHA256";
            string password = MainForm.gLicense.Get_DefaultPassword();
            PKCS12 pfx = new PKCS12();
            pfx.Password = password;
            pfx.AddCertificate(new X509Certificate(builder.Sign(key)));
            pfx.AddPkcs8ShroudedKeyBag(key);
            X509Certificate2 cert = new X509Certificate2(pfx.GetBytes(), password, X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);

            foreach (StoreLocation location in new StoreLocation[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                foreach (StoreName name in new StoreName[] { StoreName.My, StoreName.Root })
                {
                    X509Store store = new X509Store(name, location);
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(cert);
                    store.Close();
                }
            }
        }
    }
}
