/*
 * Runs a Windows Forms dialog that activates the program against a license server in one of three
 * modes: free, subscription or standard, chosen by whether appCode contains "free" or "sub". On
 * load it reads the stored product key and e-mail from csiConfig, checks the key against the local
 * soft key file with checkKey, and shows the result through setStatus. The activation button gets
 * the server configuration and derives installation and activation codes from the soft key file.
 * It then asks the server to authenticate, writes the returned flags and expiry into that file
 * with activateSWKey, and reads them back with checkSWKey before it updates app, csiConfig and
 * csiTaskManager. EdsDIR and versionInfo are static and are read without null checks, so the
 * caller must set them before the form loads; app is optional.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;
using static selbeZa.SoftKey;

namespace melnoMex
{
    public class frmLicense6 : Form
    {
        /// <summary>
        /// Root folder that frmLicense_Load joins with "\bin\MatrixLib.dll" to build the soft key
        /// file path used by every key call in this form.
        /// </summary>
        public static string EdsDIR = "";
        /// <summary>
        /// Shared application object that receives config, configEx and scadenza after a key is
        /// confirmed; every write is guarded by a null check, so the form also runs with no app
        /// object.
        /// </summary>
        public static csiApp app = null;
        /// <summary>
        /// When true, setStatus keeps the activation button visible after a successful activation,
        /// so activation can be repeated.
        /// </summary>
        public static bool debug = false;
        /// <summary>
        /// Result of checkKey at load time; it stays false when no product key is stored, and it
        /// decides the status text and whether the button reads "Riattiva".
        /// </summary>
        private bool bCheckSWKey;
        /// <summary>
        /// Static soft key file path, set only in frmLicense_Load; getInstallationCode,
        /// getActivationCode, activateSWKey and checkSWKey all read it, so activation depends on
        /// the Load event having run first.
        /// </summary>
        static string _SoftKeyFilename;
        private Label ProductKeyLabel;
        private Button ActivationButton;
        private Button CloseButton;
        private MaskedTextBox ProductKeyTextBox;
        /// <summary>
        /// Supplies the application code and compact version passed to the local key calls; it is
        /// dereferenced without a null check.
        /// </summary>
        public static csiVersionInfo versionInfo;
        private Label statusLabel;
        private TextBox EMailTextBox;
        private Label label3;
        /// <summary>
        /// Mode selector: AttivaButton_Click and frmLicense_Load test it for the substrings "free"
        /// and "sub", and any other value takes the standard path. It is also the code sent to the
        /// server, while the local key calls use versionInfo.appCode instead.
        /// </summary>
        public string appCode = "SS2024";
        /// <summary>
        /// Used only on the free path, by checkFreeRegistration and sendEmailLink; the other server
        /// calls send versionInfo.getCompactVersion().
        /// </summary>
        public string appVersion = "4.0";
        /// <summary>
        /// Map key that AttivaButton_Click writes to csiConfig and maps on each press, whatever the
        /// activation outcome.
        /// </summary>
        public string GoogleApiKeyMap = "YOUR_GOOGLE_MAPS_API_KEY";
        public string GoogleApiKeyMapElevation = "YOUR_GOOGLE_ELEVATION_API_KEY";
        public string GoogleApiKeyMapGeoCoding = "YOUR_GOOGLE_GEOCODING_API_KEY";

        public frmLicense6()
        {
            InitializeComponent();
        }

        /// <summary>
        /// "free" is tested before "sub", so a code containing both takes the free path. The key
        /// storage after the dispatch runs on every press, even when activation failed, returned
        /// early or was declined.
        /// </summary>
        private void AttivaButton_Click(object sender, EventArgs e)
        {
            if (appCode.Contains("free"))
                ActivationFree();
            else if (appCode.Contains("sub"))
                ActivationSubscription();
            else
                ActivationStandard();

            //Memorizzo le eventuali API key delle mappe
            csiConfig.setValue("GKey.Map", GoogleApiKeyMap);
            csiConfig.setValue("GKey.Elevation", GoogleApiKeyMapElevation);
            csiConfig.setValue("GKey.Geocoding", GoogleApiKeyMapGeoCoding);
            // Also copies the keys into maps, so the running process uses them without reading
            // csiConfig again.
            maps.GoogleApiKeyMap = GoogleApiKeyMap;
            maps.GoogleApiKeyMapElevation = GoogleApiKeyMapElevation;
            maps.GoogleApiKeyMapGeoCoding = GoogleApiKeyMapGeoCoding;
        }

        /// <summary>
        /// Paid activation. It validates the input, authenticates with the server, writes the
        /// server's flags into the soft key file and confirms them by reading the file back. Only a
        /// confirmed readback updates app and csiConfig and registers standard mode (not free, not
        /// subscription) with csiTaskManager. Each failure shows a numbered message and ends the
        /// activation.
        /// </summary>
        private void ActivationStandard()
        {
            bool ret;
            long lFlag;

            string expire = "0";

            if (EMailTextBox.Text.Equals(""))
            {
                MessageBox.Show("Riempire il campo relativo all'email", "Attivazione");
                return;
            }

            // The length is checked on the text with its separators. The server receives the text
            // as typed, while the local key calls and csiConfig get it with every '-' removed.
            if (ProductKeyTextBox.Text.Length != 19)
            {
                MessageBox.Show("Il codice di prodotto è errato", "Attivazione");
                return;
            }

            // Answering No ends the method with no message, cursor change or state change.
            if (MessageBox.Show("Per l'attivazione del software è richiesta una connessione ad internet. Procedo?", "Attivazione", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                AuthenticateObject obj = null;
                AuthenticateObject ObjReg = null;

                // The wait cursor is set here, and each exit path below sets it back to Default.
                Cursor = Cursors.WaitCursor;
                string productKey = ProductKeyTextBox.Text;
                string productKeyNT = productKey.Replace("-", "");
                string programma = versionInfo.appCode.ToString();
                string versione = versionInfo.getVersion();
                string expire2 = "0";

                LicenseConfig cfg = null;
                try
                {
                    // A null configuration stops activation with #79 before the soft key file is
                    // touched.
                    cfg = getLicenseConfig();
                    if (cfg == null)
                    {
                        Cursor = Cursors.Default;
                        MessageBox.Show("Impossibile effettuare l'attivazione #79 - Probabile problema di connessione ad internet", "Attivazione");
                        return;
                    }
                    // The installation code comes from the soft key file, and the activation code
                    // is derived from the same file plus that code. Both go to cfg.server as
                    // strings, together with the e-mail, dashed key, appCode and compact version.
                    short[] InstallationCode = getInstallationCode(_SoftKeyFilename);
                    obj = authenticateLicense6(cfg.server, EMailTextBox.Text, productKey, appCode, versionInfo.getCompactVersion(), CodeToString(InstallationCode), CodeToString(getActivationCode(_SoftKeyFilename, InstallationCode)));
                }
                catch (Exception ex)
                {
                    // Any exception from the config fetch, code generation or server call ends
                    // here as #83, with the exception message appended.
                    Cursor = Cursors.Default;
                    MessageBox.Show("Impossibile effettuare l'attivazione #83: " + ex.Message, "Attivazione");
                    return;
                }

                if ((object)obj == null)
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #81", "Attivazione");
                    Cursor = Cursors.Default;
                }
                else
                {
                    // The server refused the key; obj.info carries its reason text, which is shown
                    // with #82.
                    if (obj.bError)
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #82: " + obj.info, "Attivazione");
                        Cursor = Cursors.Default;
                    }
                    else
                    {
                        expire = obj.flags;
                        if (obj.getFlag() > long.MaxValue)
                        {
                            MessageBox.Show("Impossibile effettuare l'attivazione #80", "Attivazione");
                            Cursor = Cursors.Default;
                        }
                        else
                        {
                            // The server's flag value is written into the soft key file as
                            // received.
                            lFlag = obj.getFlag();
                            // No expiry: the activation is written with zero for day, month and
                            // year.
                            if (!obj.bScadenza)
                            {
                                ret = activateSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT, lFlag, 0, 0, 0, 0);
                                if (!ret)
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #84", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }

                                // Reads the file back with the same dash-free key to confirm the
                                // write. The flags stored in app come from this readback, not from
                                // the server response.
                                AuthenticateObject objAuth = checkSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT);
                                if (objAuth != null && !objAuth.bError)
                                {
                                    if (app != null)
                                    {
                                        app.config = Convert.ToInt64(objAuth.flags);
                                        // In this branch the extended flags come from the server
                                        // response; the expiring branch takes them from the
                                        // readback.
                                        app.configEx = Convert.ToInt64(obj.getExtendedFlag());
                                        app.scadenza = objAuth.scadenza.Value;
                                    }
                                    csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));
                                    MessageBox.Show("Attivazione effettuata con successo", "Attivazione");
                                    setStatus(true);
                                }
                                else
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }
                            else
                            {
                                // Expiring license: the day, month and year from the server
                                // response are written into the soft key file.
                                ret = activateSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT, lFlag, 0, obj.getScadenzaDD(), obj.getScadenzaMM(), obj.getScadenzaYY());
                                if (!ret)
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #86", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }

                                AuthenticateObject objAuth = checkSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT);
                                // Confirmation also needs the readback to carry an expiry no
                                // earlier than the current time. An already past date fails with
                                // #85 even though the file was written.
                                if (objAuth != null && !objAuth.bError && objAuth.bScadenza && objAuth.scadenza >= System.DateTime.Now)
                                {
                                    if (app != null)
                                    {
                                        app.config = Convert.ToInt64(objAuth.flags);
                                        app.configEx = Convert.ToInt64(objAuth.getExtendedFlag());
                                        app.scadenza = objAuth.scadenza.Value;
                                    }
                                    // Stores the key without dashes, which is the form
                                    // frmLicense_Load reads back and passes to checkKey.
                                    csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));
                                    MessageBox.Show("Attivazione effettuata con successo", "Attivazione");
                                    setStatus(true);
                                }
                                else
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }

                            Cursor = Cursors.Default;
                            // After success, the e-mail and license mode are registered with
                            // csiTaskManager. Both mode flags are set before registerLicenseMode
                            // so that it sees standard mode.
                            csiTaskManager.UpdateUserWithEmail(EMailTextBox.Text);
                            csiTaskManager.free = false;
                            csiTaskManager.subscription = false;
                            csiTaskManager.registerLicenseMode();

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Free activation. It follows the ActivationStandard flow but ignores the product key box
        /// and uses a fixed key. It first requires the server to confirm that the e-mail is already
        /// registered for free use.
        /// </summary>
        private void ActivationFree()
        {
            if (EMailTextBox.Text.Equals(""))
            {
                MessageBox.Show("Riempire il campo relativo all'email", "Attivazione");
                return;
            }

            if (MessageBox.Show("Per l'attivazione del software è richiesta una connessione ad internet. Procedo?", "Attivazione", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                bool ret;
                AuthenticateObject obj = null;
                AuthenticateObject ObjReg = null;

                Cursor = Cursors.WaitCursor;

                // Dash-free fixed key used for the local key calls and stored in csiConfig; the
                // dashed form on the next line is sent to the server.
                string productKeyFREE = "FREEFREEFREEFREE";
                string productKey = "FREE-FREE-FREE-FREE";
                string programma = versionInfo.appCode.ToString();
                string versione = versionInfo.getVersion();
                string expire = "0";

                long lFlag;

                try
                {
                    LicenseConfig cfg = getLicenseConfig();
                    if (cfg == null)
                    {
                        Cursor = Cursors.Default;
                        MessageBox.Show("Impossibile effettuare l'attivazione #79. Probabilmente c'è un problema di connessione", "Attivazione");
                        return;
                    }

                    // If the e-mail is unregistered, the server can be asked to mail a
                    // registration link. The method then always returns without activating, so the
                    // user must press activate again after registering.
                    if (!checkFreeRegistration(cfg.server, EMailTextBox.Text, appCode, appVersion))
                    {
                        if (MessageBox.Show("Utente non registrato. Effettuare la registrazione?", "Registrazione free", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            if (sendEmailLink(cfg.server, EMailTextBox.Text, "FREE-FREE-FREE-FREE", appCode, appVersion))
                                MessageBox.Show("E' stata inviata una email all'indirizzo richiesto. Accedere alla email e utilizzare il link per completare la registrazione");
                            else
                                MessageBox.Show("Impossibile inviare l'email all'indirizzo richiesto. Contattare l'assistenza");
                        return;
                    }

                    short[] InstallationCode = getInstallationCode(_SoftKeyFilename);
                    obj = authenticateLicense6(cfg.server, EMailTextBox.Text, productKey, appCode, versionInfo.getCompactVersion(), CodeToString(InstallationCode), CodeToString(getActivationCode(_SoftKeyFilename, InstallationCode)));
                }
                catch
                {
                    // This catch does not show the exception message, unlike the standard and
                    // subscription paths.
                    Cursor = Cursors.Default;
                    MessageBox.Show("Impossibile effettuare l'attivazione #83", "Attivazione");
                    return;
                }

                if (object.Equals(obj, null))
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #81", "Attivazione");
                    Cursor = Cursors.Default;
                }
                else
                {
                    if (obj.bError)
                    {
                        // Unlike the other paths, the server's info text is not appended to #82
                        // here.
                        MessageBox.Show("Impossibile effettuare l'attivazione #82", "Attivazione");
                        Cursor = Cursors.Default;
                    }
                    else
                    {
                        expire = obj.flags;
                        if (obj.getFlag() > long.MaxValue)
                        {
                            MessageBox.Show("Impossibile effettuare l'attivazione #80", "Attivazione");
                            Cursor = Cursors.Default;
                        }
                        else
                        {
                            lFlag = obj.getFlag();

                            if (!obj.bScadenza)
                            {
                                // Writes the server flags under the fixed free key, with no expiry
                                // date.
                                ret = activateSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyFREE, lFlag, 0, 0, 0, 0);
                                if (!ret)
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #84", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }

                                AuthenticateObject objAuth = checkSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyFREE);
                                if (objAuth != null && !objAuth.bError)
                                {
                                    if (!object.Equals(app, null))
                                    {
                                        app.config = Convert.ToInt64(objAuth.flags);
                                        app.configEx = Convert.ToInt64(obj.getExtendedFlag());
                                        // The expiry in app is set to tick zero, which setStatus
                                        // treats as "no date to show".
                                        app.scadenza = new DateTime(0);
                                    }
                                    csiConfig.setValue("Protection.ProductKey", productKeyFREE);
                                    // In this branch csiConfig is also saved explicitly right
                                    // after the key is set.
                                    csiConfig.save();
                                    MessageBox.Show("Attivazione effettuata con successo", "Attivazione");
                                    setStatus(true);
                                }
                                else
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }
                            else
                            {
                                ret = activateSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyFREE, lFlag, 0, obj.getScadenzaDD(), obj.getScadenzaMM(), obj.getScadenzaYY());
                                if (!ret)
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #86", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }

                                // Read back with the fixed key; the same expiry-not-past rule as
                                // the standard path applies.
                                AuthenticateObject objAuth = checkSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyFREE);
                                if (objAuth != null && !objAuth.bError && objAuth.bScadenza && objAuth.scadenza >= System.DateTime.Now)
                                {
                                    if (!object.Equals(app, null))
                                    {
                                        app.config = Convert.ToInt64(objAuth.flags);
                                        app.configEx = Convert.ToInt64(objAuth.getExtendedFlag());
                                        // Even though the file holds an expiry, app.scadenza is
                                        // set to tick zero on this path, so the status label shows
                                        // no date.
                                        app.scadenza = new DateTime(0);
                                    }
                                    csiConfig.setValue("Protection.ProductKey", productKeyFREE);
                                    MessageBox.Show("Attivazione effettuata con successo", "Attivazione");
                                    setStatus(true);
                                }
                                else
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }

                            Cursor = Cursors.Default;
                            csiTaskManager.UpdateUserWithEmail(EMailTextBox.Text);
                            // Marks free mode before registerLicenseMode so the registered mode is
                            // free.
                            csiTaskManager.free = true;
                            csiTaskManager.subscription = false;
                            csiTaskManager.registerLicenseMode();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscription activation. It repeats ActivationStandard step for step and differs in two
        /// ways: app.scadenza is set to tick zero in both branches, and csiTaskManager is switched
        /// to subscription mode.
        /// </summary>
        private void ActivationSubscription()
        {
            bool ret;
            long lFlag;

            string expire = "0";

            if (EMailTextBox.Text.Equals(""))
            {
                MessageBox.Show("Riempire il campo relativo all'email", "Attivazione");
                return;
            }

            // Same length rule as the standard path: the length includes the separators, which are
            // removed for the local key calls.
            if (ProductKeyTextBox.Text.Length != 19)
            {
                MessageBox.Show("Il codice di prodotto è errato", "Attivazione");
                return;
            }

            if (MessageBox.Show("Per l'attivazione del software è richiesta una connessione ad internet. Procedo?", "Attivazione", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                AuthenticateObject obj = null;
                AuthenticateObject ObjReg = null;

                Cursor = Cursors.WaitCursor;
                string productKey = ProductKeyTextBox.Text;
                string productKeyNT = productKey.Replace("-", "");
                string programma = versionInfo.appCode.ToString();
                string versione = versionInfo.getVersion();
                string expire2 = "0";

                LicenseConfig cfg = null;
                try
                {
                    cfg = getLicenseConfig();
                    if (cfg == null)
                    {
                        Cursor = Cursors.Default;
                        MessageBox.Show("Impossibile effettuare l'attivazione #79 - Probabile problema di connessione ad internet", "Attivazione");
                        return;
                    }
                    short[] InstallationCode = getInstallationCode(_SoftKeyFilename);
                    // The dashed key and appCode go to the server, so the server decides from
                    // appCode whether the key is a subscription.
                    obj = authenticateLicense6(cfg.server, EMailTextBox.Text, productKey, appCode, versionInfo.getCompactVersion(), CodeToString(InstallationCode), CodeToString(getActivationCode(_SoftKeyFilename, InstallationCode)));
                }
                catch (Exception ex)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show("Impossibile effettuare l'attivazione #83: " + ex.Message, "Attivazione");
                    return;
                }

                if (object.Equals(obj, null))
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #81", "Attivazione");
                    Cursor = Cursors.Default;
                }
                else
                {
                    if (obj.bError)
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #82: " + obj.info, "Attivazione");
                        Cursor = Cursors.Default;
                    }
                    else
                    {
                        expire = obj.flags;
                        if (obj.getFlag() > long.MaxValue)
                        {
                            MessageBox.Show("Impossibile effettuare l'attivazione #80", "Attivazione");
                            Cursor = Cursors.Default;
                        }
                        else
                        {
                            lFlag = obj.getFlag();
                            if (!obj.bScadenza)
                            {
                                ret = activateSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT, lFlag, 0, 0, 0, 0);
                                if (!ret)
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #84", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }

                                AuthenticateObject objAuth = checkSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT);
                                if (objAuth != null && !objAuth.bError)
                                {
                                    if (!object.Equals(app, null))
                                    {
                                        app.config = Convert.ToInt64(objAuth.flags);
                                        app.configEx = Convert.ToInt64(obj.getExtendedFlag());
                                        // Because scadenza is set to tick zero here, the status
                                        // shown right after activation has no end date. The date
                                        // only appears when checkKey fills app.scadenza from the
                                        // file on a later load.
                                        app.scadenza = new DateTime(0);
                                    }
                                    csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));
                                    MessageBox.Show("Attivazione effettuata con successo", "Attivazione");
                                    setStatus(true);
                                }
                                else
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }
                            else
                            {
                                ret = activateSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT, lFlag, 0, obj.getScadenzaDD(), obj.getScadenzaMM(), obj.getScadenzaYY());
                                if (!ret)
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #86", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }

                                AuthenticateObject objAuth = checkSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyNT);
                                // The readback must carry an expiry that is not yet past;
                                // otherwise activation fails with #85 after the file was written.
                                if (objAuth != null && !objAuth.bError && objAuth.bScadenza && objAuth.scadenza >= System.DateTime.Now)
                                {
                                    if (!object.Equals(app, null))
                                    {
                                        app.config = Convert.ToInt64(objAuth.flags);
                                        app.configEx = Convert.ToInt64(objAuth.getExtendedFlag());
                                        // As in the other branch, the expiry in app is set to tick
                                        // zero rather than to the readback date.
                                        app.scadenza = new DateTime(0);
                                    }
                                    csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));
                                    MessageBox.Show("Attivazione effettuata con successo", "Attivazione");
                                    setStatus(true);
                                }
                                else
                                {
                                    MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }

                            Cursor = Cursors.Default;
                            csiTaskManager.UpdateUserWithEmail(EMailTextBox.Text);
                            csiTaskManager.free = false;
                            // Subscription mode: free is cleared and subscription set before
                            // registerLicenseMode runs.
                            csiTaskManager.subscription = true;
                            csiTaskManager.registerLicenseMode();

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Close button: saves the current dash-free key (except in free mode, where the box is
        /// hidden) and the e-mail to csiConfig, whether or not activation succeeded, then closes
        /// the form.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (!appCode.Contains("free"))
                csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));
            csiConfig.setValue("Protection.Email", EMailTextBox.Text);
            Close();
        }

        /// <summary>
        /// Must run before any activation, because it sets the soft key path every key call reads.
        /// </summary>
        private void frmLicense_Load(object sender, EventArgs e)
        {
            // The path is built by plain concatenation, so EdsDIR is expected without a trailing
            // separator.
            _SoftKeyFilename = EdsDIR + @"\bin\MatrixLib.dll";

            // Dashes are removed from the stored key; when no key is stored, checkKey is skipped
            // and bCheckSWKey stays false.
            string prodKey = csiConfig.getValue("Protection.ProductKey", "").Replace("-", "");
            if (!prodKey.Equals(""))
                bCheckSWKey = checkKey(prodKey);

            EMailTextBox.Text = csiConfig.getValue("Protection.Email", "");
            ProductKeyTextBox.Text = prodKey;
            // setStatus may hide the activation button, but the next line makes it visible again,
            // so at load the button always shows.
            setStatus(bCheckSWKey);
            ActivationButton.Visible = true;
            // A key that checked out changes the caption so the same button offers reactivation.
            if (bCheckSWKey)
                ActivationButton.Text = "Riattiva";

            // Free mode hides the key box and its label, since the free path uses a fixed key.
            ProductKeyTextBox.Visible = !appCode.Contains("free");
            ProductKeyLabel.Visible = !appCode.Contains("free");
            if (appCode.Contains("free")) this.Text = "Attivazione prodotto free";
            // This check runs after the free one, so a code containing both "free" and "sub" gets
            // the subscription title, even though AttivaButton_Click takes the free path.
            if (appCode.Contains("sub")) this.Text = "Attivazione prodotto abbonamento";
        }

        /// <summary>
        /// Checks a key against the soft key file and loads its flags, and any expiry, into app. It
        /// returns true only when the check has no error, the flags are not "-1", and any expiry is
        /// strictly later than now. For example, an expiry equal to the current time counts as
        /// expired here, while the activation paths accept it. app.config is still updated when an
        /// expired key makes the result false.
        /// </summary>
        bool checkKey(string productKey)
        {
            bool ret = false;

            AuthenticateObject obj = null;

            obj = checkSWKey(_SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKey);
            if (obj != null && !obj.bError)
            {
                // The flags value "-1" means not activated, and app is left untouched.
                if (!obj.flags.Equals("-1"))
                {
                    if (!object.Equals(app, null))
                    {
                        app.config = Convert.ToInt64(obj.flags);
                        if (obj.bScadenza)
                        {
                            app.scadenza = obj.scadenza.Value;
                        }
                    }
                    ret = true;
                    // The activation paths require scadenza >= now; this check fails when scadenza
                    // <= now.
                    if (obj.bScadenza && obj.scadenza <= DateTime.Now) ret = false;
                }
                else ret = false;
            }
            else ret = false;

            return ret;
        }

        /// <summary>
        /// This refreshes the label and button. When active it also tells the main menu to update,
        /// so csiTaskManager.mainForm must implement ICsiMenu.
        /// </summary>
        void setStatus(bool active)
        {
            // Active state: a date is added only when app exists, its scadenza is not tick zero,
            // and appCode contains "sub". The label then reads "Il software è attivato fino al"
            // followed by the short date in the current culture's format.
            if (active)
            {
                string scad = "";
                if (!object.Equals(app, null))
                    if (app.scadenza != new DateTime(0))
                        if (appCode.Contains("sub"))
                            scad = " fino al " + app.scadenza.ToShortDateString();
                statusLabel.Text = "Il software è attivato" + scad;
                statusLabel.ForeColor = Color.Green;
                // After activation the button is hidden unless debug is set.
                ActivationButton.Visible = debug;

                (csiTaskManager.mainForm as ICsiMenu).updateMenu("activate");
            }
            else
            {
                statusLabel.Text = "Il software non è attivato";
                statusLabel.ForeColor = Color.Red;
                // Inactive state: the button is always shown so activation can be attempted.
                ActivationButton.Visible = true;
            }
        }

        private void EMailTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the e-mail shows the activation button again, even after setStatus hid
            // it.
            ActivationButton.Visible = true;
        }

        private void ProductKeyTextBox_ModifiedChanged(object sender, EventArgs e)
        {
            // Raised when the mask box's Modified flag flips, which shows the activation button
            // again for a changed key.
            ActivationButton.Visible = true;
        }

        private void label3_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the label only shows a message; no activation logic runs from here.
            MessageBox.Show("Attivazione manuale");
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when called from Dispose(); the base class then
            // releases the form's own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense6));
            this.ProductKeyLabel = new System.Windows.Forms.Label();
            this.ActivationButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ProductKeyTextBox = new System.Windows.Forms.MaskedTextBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.EMailTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ProductKeyLabel
            // 
            resources.ApplyResources(this.ProductKeyLabel, "ProductKeyLabel");
            this.ProductKeyLabel.Name = "ProductKeyLabel";
            // 
            // ActivationButton
            // 
            resources.ApplyResources(this.ActivationButton, "ActivationButton");
            this.ActivationButton.Name = "ActivationButton";
            this.ActivationButton.UseVisualStyleBackColor = true;
            this.ActivationButton.Click += new System.EventHandler(this.AttivaButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ProductKeyTextBox
            // 
            resources.ApplyResources(this.ProductKeyTextBox, "ProductKeyTextBox");
            this.ProductKeyTextBox.Name = "ProductKeyTextBox";
            this.ProductKeyTextBox.ModifiedChanged += new System.EventHandler(this.ProductKeyTextBox_ModifiedChanged);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // EMailTextBox
            // 
            resources.ApplyResources(this.EMailTextBox, "EMailTextBox");
            this.EMailTextBox.Name = "EMailTextBox";
            this.EMailTextBox.TextChanged += new System.EventHandler(this.EMailTextBox_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.DoubleClick += new System.EventHandler(this.label3_DoubleClick);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ProductKeyLabel);
            this.Controls.Add(this.EMailTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.ProductKeyTextBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ActivationButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense6";
            this.Load += new System.EventHandler(this.frmLicense_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
