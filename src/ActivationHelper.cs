namespace ActivationTool
{
    internal class ActivationHelper
    {
        ActivationService.ActivationServiceClient m_client;
        string m_encryptedKey;
        string m_activationKey;
        string m_fingerprint;
        string m_hostID;
        string m_licPath;
        string m_keyPath;
        string m_productClass;
        string m_version;
        string m_successMessage;

        System.IO.StreamWriter m_licWriter;
        System.IO.StreamWriter m_keyWriter;
        bool m_bLicFileCreated;
        bool m_bKeyFileCreated;

        internal ActivationHelper()
        {
            m_successMessage = Properties.Resources.MSG_ACTIVATION_SUCCESS;
        }

        internal string EncryptedKey
        {
            get { return m_encryptedKey; }
            set { m_encryptedKey = value; }
        }

        internal string ActivationKey
        {
            get { return m_activationKey; }
            set { m_activationKey = value; }
        }

        internal string ProductClass
        {
            get { return m_productClass; }
            set { m_productClass = value; }
        }

        internal string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        internal string HostFingerprint
        {
            get { return m_fingerprint; }
            set { m_fingerprint = value; }
        }

        internal string HostID
        {
            get { return m_hostID; }
            set { m_hostID = value; }
        }

        internal string LicensePath
        {
            get { return m_licPath; }
            set { m_licPath = value; }
        }

        internal string KeyPath
        {
            get { return m_keyPath; }
            set { m_keyPath = value; }
        }

        internal string SuccessMessage
        {
            get { return m_successMessage; }
        }

        internal void Activate()
        {
            try
            {
                Validate();
                GetMachineInfo();
                ActivateProduct();
            }
            catch (System.Exception ex)
            {
                Logger.Log(string.Format(Properties.Resources.ERR_ACTIVATION_FAILED, ex.Message));
                // Files and the service client are released before the error goes back to the
                // caller.
                Close(false);
                throw ex;
            }
        }

        internal void DoOverwritePrompt(string path)
        {
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(
                string.Format(Properties.Resources.PROMPT_OVERWRITE_FILE, path),
                Properties.Resources.CAPTION_CONFIRM_OVERWRITE,
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning
                );

            // Anything but Yes aborts. The writers are not open yet at this point, so the created
            // flags are still false and the existing files stay untouched.
            if (dr != System.Windows.Forms.DialogResult.Yes)
                throw new System.Exception(Properties.Resources.ERR_PATH_NOT_EMPTY);
        }

        internal void Validate()
        {
            if ((string.IsNullOrEmpty(m_activationKey) && string.IsNullOrEmpty(m_encryptedKey)) ||
                string.IsNullOrEmpty(m_licPath))
                throw new System.Exception(Properties.Resources.ERR_MISSING_DATA);

            // If --fingerprint and --hostid were specified.
            if (!string.IsNullOrEmpty(m_fingerprint) && !string.IsNullOrEmpty(m_hostID))
            {
                if (!Fingerprint.IsValidFingerprint(m_fingerprint))
                    throw new System.Exception(Properties.Resources.ERR_INVALID_FINGERPRINT);

                if (!Utils.IsValidHostId(m_hostID))
                    throw new System.Exception(Properties.Resources.ERR_INVALID_HOSTID);
            }

            // Create license directory if not exist
            string dir = null;
            // Only a backslash past the first character yields a directory. With no backslash, or
            // only a leading one, nothing is created. A trailing backslash means no file name, so
            // it is rejected. For example, "C:\lic\a.lic" creates "C:\lic".
            int idx = m_licPath.LastIndexOf('\\');
            if (idx > 0)
            {
                if (idx == (m_licPath.Length - 1))
                    throw new System.Exception(Properties.Resources.ERR_INVALID_PATH);

                dir = m_licPath.Substring(0, idx);
                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
            }

            // Initialize writer to license path
            if (CommandlineArgs.NoKeyFile)
            {
                if (!CommandlineArgs.Overwrite && System.IO.File.Exists(m_licPath))
                {
                    throw new System.Exception(Properties.Resources.ERR_PATH_NOT_EMPTY);
                }

                m_licWriter = new System.IO.StreamWriter(m_licPath);
                m_bLicFileCreated = true;
            }
            else
            {
                // If not /nokeyfile, /keypath must be valid
                if (string.IsNullOrEmpty(m_keyPath))
                    m_keyPath = string.IsNullOrEmpty(dir) ? "ActivationKey" : string.Format("{0}\\{1}", dir, "ActivationKey");

                // Create directory if not exist
                idx = m_keyPath.LastIndexOf('\\');
                if (idx > 0)
                {
                    if (idx == (m_keyPath.Length - 1))
                        throw new System.Exception(Properties.Resources.ERR_INVALID_PATH);

                    string keyDir = m_keyPath.Substring(0, idx);
                    if (!System.IO.Directory.Exists(keyDir))
                        System.IO.Directory.CreateDirectory(keyDir);
                }

                // A directory at either path counts as an existing entry, so it also triggers the
                // prompt or the error.
                bool bLicExisted = System.IO.Directory.Exists(m_licPath) || System.IO.File.Exists(m_licPath);
                bool bKeyExisted = System.IO.Directory.Exists(m_keyPath) || System.IO.File.Exists(m_keyPath);
                if (!CommandlineArgs.Overwrite)
                {
                    if (bLicExisted || bKeyExisted)
                    {
                        // Silent mode must never show a dialog, so an existing file is an error
                        // unless overwrite was requested.
                        if (CommandlineArgs.Silent)
                            throw new System.Exception(Properties.Resources.ERR_PATH_NOT_EMPTY);

                        if (bLicExisted)
                            DoOverwritePrompt(m_licPath);

                        if (bKeyExisted)
                            DoOverwritePrompt(m_keyPath);
                    }
                }

                // Opening a StreamWriter creates or truncates the file before the service is
                // called. That is why the created flags are set right after each open:
                // Close(false) then deletes exactly the files this run opened.
                m_licWriter = new System.IO.StreamWriter(m_licPath);
                m_bLicFileCreated = true;
                m_keyWriter = new System.IO.StreamWriter(m_keyPath);
                m_bKeyFileCreated = true;
            }

            // Instantiate web service client
            m_client = Utils.InstantiateActivationClient();
        }

        internal void GetMachineInfo()
        {
            // If --fingerprint and --hostid are not specified.
            if (string.IsNullOrEmpty(m_fingerprint) && string.IsNullOrEmpty(m_hostID))
            {
                // Find which version of info to gather.
                int version;
                // An explicit fingerprint version wins. Next comes the version derived from
                // product class and version, and 2 is the fallback. Any value other than 1 or 2
                // fails.
                if (CommandlineArgs.FingerprintVersion != null)
                    version = CommandlineArgs.FingerprintVersion.Value;
                else if (!string.IsNullOrEmpty(m_productClass) && !string.IsNullOrEmpty(m_version))
                    version = Fingerprint.GetFingerprintVersion(m_productClass, new System.Version(m_version));
                else
                    // We don't know the version yet, and no one specified
                    // their own, use the default.
                    version = 2;

                // Gather the info.
                switch (version)
                {
                    case 1:
                        m_fingerprint = MachineInfo1.HostFingerprint;
                        m_hostID = MachineInfo1.HostID;
                        break;
                    case 2:
                        m_fingerprint = MachineInfo2.HostFingerprint;
                        m_hostID = MachineInfo2.HostID;
                        break;
                    default:
                        throw new System.Exception(Properties.Resources.ERR_MISSING_DATA);
                }
            }
            else if (!string.IsNullOrEmpty(m_fingerprint) && !string.IsNullOrEmpty(m_hostID))
            {
                return;
            }
            else
            {
                throw new System.Exception(Properties.Resources.ERR_MISSING_DATA);
            }
        }

        /// <summary>
        /// Reactivation sends an encrypted key when one is set, and otherwise picks the same
        /// plain-key operation as first activation. Unlike first activation, the plain key here is
        /// sent as typed, without upper-casing.
        /// </summary>
        internal void ActivateProduct()
        {
            object[] result = null;
            // Reactivation accepts either an encrypted key or a plain key, and Validate has
            // already ensured that at least one is present.
            if (CommandlineArgs.ToolMode == ToolMode.Reactivation)
            {
                bool bEncrypted = !string.IsNullOrEmpty(m_encryptedKey);
                Logger.Log(string.Format(Properties.Resources.MSG_ACTIVATION_ATTEMPT,
                    (bEncrypted ? m_encryptedKey : m_activationKey),
                    m_fingerprint, m_hostID, m_licPath));
                if (bEncrypted)
                {
                    result = m_client.Reactivate(m_encryptedKey,
                        m_fingerprint.ToUpper(), m_hostID.ToLower().Replace(':', '-'),
                        LocalizationHelper.CultureInfo.Name);
                }
                else if (string.IsNullOrEmpty(m_productClass) && string.IsNullOrEmpty(m_version))
                {
                    // !!! BEGIN SPECIAL WORKAROUND FOR INTERNAL CLIENTS !!!
                    // The ActivationService now has an operation which gets the
                    // key class and version even for LFP keys now, so we can do
                    // this in the free reactivation tool, but some internal
                    // clients would call us with the old protocol, so we do
                    // this for those clients for now.  They have no free
                    // reactivation so they need this.
                    result = m_client.Activate(m_activationKey,
                        m_fingerprint.ToUpper(), m_hostID.ToLower().Replace(':', '-'),
                        LocalizationHelper.CultureInfo.Name);
                    // !!! END SPECIAL WORKAROUND FOR INTERNAL CLIENTS !!!
                }
                else if (!string.IsNullOrEmpty(m_productClass) && !string.IsNullOrEmpty(m_version))
                {
                    result = m_client.Activate2(m_activationKey, m_productClass, m_version,
                        m_fingerprint.ToUpper(), m_hostID.ToLower().Replace(':', '-'),
                        LocalizationHelper.CultureInfo.Name);
                }
                else
                {
                    throw new System.Exception(Properties.Resources.ERR_MISSING_DATA);
                }
            }
            else
            {
                Logger.Log(string.Format(Properties.Resources.MSG_ACTIVATION_ATTEMPT,
                    m_activationKey, m_fingerprint, m_hostID, m_licPath));
                // Product class and version must be both set or both empty. A single one of them
                // is missing data.
                if (string.IsNullOrEmpty(m_productClass) && string.IsNullOrEmpty(m_version))
                {
                    // !!! BEGIN SPECIAL WORKAROUND FOR INTERNAL CLIENTS !!!
                    // The ActivationService now has an operation which gets the
                    // key class and version even for LFP keys now, so we can do
                    // this in the free reactivation tool, but some internal
                    // clients would call us with the old protocol, so we do
                    // this for those clients for now.  They have no free
                    // reactivation so they need this.
                    result = m_client.Activate(m_activationKey.ToUpper(),
                        m_fingerprint.ToUpper(), m_hostID.ToLower().Replace(':', '-'),
                        LocalizationHelper.CultureInfo.Name);
                    // !!! END SPECIAL WORKAROUND FOR INTERNAL CLIENTS !!!
                }
                else if (!string.IsNullOrEmpty(m_productClass) && !string.IsNullOrEmpty(m_version))
                {
                    result = m_client.Activate2(m_activationKey.ToUpper(), m_productClass, m_version,
                        m_fingerprint.ToUpper(), m_hostID.ToLower().Replace(':', '-'),
                        LocalizationHelper.CultureInfo.Name);
                }
                else
                {
                    throw new System.Exception(Properties.Resources.ERR_MISSING_DATA);
                }
            }

            // Only the first element of the result is used, and it must be the license string.
            if (result == null || result.Length == 0)
                throw new System.Exception(Properties.Resources.ERR_NO_LICENSE);

            string license = (string)result[0];

            // Do some basic check.
            int idx = license.IndexOf("<Site ");
            if (idx == -1)
            {
                idx = license.IndexOf("<IssuerDefinition ");
                if (idx == -1)
                    throw new System.Exception(Properties.Resources.ERR_INVALID_LICENSE);
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(@"<?xml version=""1.0"" encoding=""utf-8""?>");
            sb.Append(license.Substring(idx));

            m_licWriter.Write(sb.ToString());
            // The key writer is null when no key file is wanted, and then only the license is
            // written.
            if (m_keyWriter != null)
                m_keyWriter.Write(m_activationKey);

            // The writers are closed and flushed before lfs.exe is started, so the reloaded
            // license is complete on disk.
            Close(true);

            // For SERVER 8.2+, check if LFS is installed and call
            // "lfs.exe -reloadlicense" to make LFS load new license.
            if (this.ProductClass == "SERVER" && new System.Version(this.Version) >= new System.Version(8, 2))
            {
                LFSLicenseUpdated();
            }

            Logger.Log(m_successMessage);
        }

        /// <summary>
        /// Reloads only an lfs.exe found next to the license file. If the LFS service is
        /// registered, its ImagePath must name that same file. If the service key is absent, the
        /// reload still runs.
        /// </summary>
        private void LFSLicenseUpdated()
        {
            // Check if LFS.exe exists in the same directory as the license
            string dir = null;
            int idx = m_licPath.LastIndexOf('\\');
            if (idx > 0)
            {
                dir = m_licPath.Substring(0, idx);
            }
            string lfsPath = string.Format(@"{0}\lfs.exe", dir);
            if (!System.IO.File.Exists(lfsPath))
                return;

            // Check if LFS is registered as a service, and if its service
            // registry points to the lfs.exe found above (for v8.2+).
            string strImagePath = null;
            Microsoft.Win32.RegistryKey serviceReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\LFS");
            if (serviceReg != null)
            {
                strImagePath = (string)serviceReg.GetValue("ImagePath");
                serviceReg.Close();

                if (string.IsNullOrEmpty(strImagePath))
                    return;

                // Unquote the registry string because it may be quoted.
                if (strImagePath[0] == '"')
                    strImagePath = strImagePath.Substring(1, strImagePath.Length - 2);

                // The path comparison ignores case, as Windows paths do.
                if (lfsPath.ToUpper() != strImagePath.ToUpper())
                    return;
            }

            // Prepare to call "lfs.exe -reloadlicense"
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(string.Format(@"""{0}""", lfsPath), "-reloadlicense");
            // The method waits for the reload to finish, so the success message reflects a
            // completed reload.
            p.WaitForExit();

            // Now update the success message since we reloaded LFS's license.
            m_successMessage = Properties.Resources.MSG_ACTIVATION_SUCCESS_WITH_RELOAD;
        }

        /// <summary>
        /// Safe to call more than once, because each resource is nulled after closing. The writers
        /// are closed before deletion so no open handle holds the files.
        /// </summary>
        internal void Close(bool bSucceeded)
        {
            if (m_licWriter != null)
            {
                m_licWriter.Close();
                m_licWriter = null;
            }

            if (m_keyWriter != null)
            {
                m_keyWriter.Close();
                m_keyWriter = null;
            }

            if (m_client != null)
            {
                m_client.Close();
                m_client = null;
            }

            // On failure, only files this run created are deleted. Files that existed and were
            // never opened are kept.
            if (!bSucceeded)
            {
                // Clean up the license and key file 
                if (m_bKeyFileCreated)
                    Utils.SafeDeleteFile(m_keyPath);
                if (m_bLicFileCreated)
                    Utils.SafeDeleteFile(m_licPath);
            }
        }

        /// <summary>
        /// Uses its own short-lived client, closed even when the lookup throws, so it needs no
        /// ActivationHelper state.
        /// </summary>
        internal static ActivationService.KeyClassAndVersions QueryKeyInfo(
            string activationKey)
        {
            ActivationService.ActivationServiceClient client = null;
            try
            {
                // Instantiate web service client
                client = Utils.InstantiateActivationClient();
                // Get the product class and version for this key.
                return client.LookupProductClassAndVersions(activationKey);
            }
            finally
            {
                if (client != null)
                    client.Close();
            }
        }
    }
}
