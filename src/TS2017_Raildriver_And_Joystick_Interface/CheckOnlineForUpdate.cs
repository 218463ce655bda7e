/*
 * Downloads a small XML file from a configured address, reads a version, a download link and
 * change details from it, and compares that version with the running assembly's version. When the
 * remote version is newer it asks the user through a RequestAnswer dialog and, on Yes, opens the
 * link in a new process. Otherwise it reports the current version only for manual checks. The
 * parsed values and the dialog result live in fields, so RequestAnswer must run after parsing and
 * before dr is read.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    class CheckOnlineForUpdate
    {
        Version LatestVersion;

        string DownloadURL = "";

        /// <summary>
        /// The UpdateURL app setting is used when present; otherwise the fixed fallback address
        /// applies.
        /// </summary>
        readonly string UpdateURL = System.Configuration.ConfigurationManager.AppSettings["UpdateURL"] ?? "https://www.dropbox.com/s/placeholder/LatestVersion.xml?dl=1";
        XmlTextReader Reader;
        DialogResult dr;

        private string details = "";

        /// <summary>
        ///     Checks for updates to software
        /// </summary>
        /// <param name="ManualCheck">This determines what to return if there is no update available.  If it is false then no message is displayed, else a message is presented indicating that the software version being used is the latest.</param>
        internal void CheckForUpdate(bool ManualCheck)
        {
            try
            {
                Reader = new XmlTextReader(UpdateURL);
                // With DTDs prohibited and no resolver, the downloaded document cannot pull in
                // external entities or other resources.
                Reader.DtdProcessing = DtdProcessing.Prohibit;
                Reader.XmlResolver = null;
                Reader.MoveToContent();
                string elementName = "";

                // Any other root element leaves LatestVersion null; Version.CompareTo(null)
                // returns 1, so the check then counts as up to date.
                if ((Reader.NodeType == XmlNodeType.Element) && (Reader.Name == "MyApp"))
                {
                    while (Reader.Read())
                    {
                        if (Reader.NodeType == XmlNodeType.Element)        // The node is an element.
                            elementName = Reader.Name;
                        else
                        {
                            if ((Reader.NodeType == XmlNodeType.Text) && (Reader.HasValue))       // The text in the element.
                                switch (elementName)
                                {
                                    case "Version":
                                        // Malformed version text throws here and ends the check
                                        // through the catch below.
                                        LatestVersion = new Version(Reader.Value);
                                        break;
                                    case "DownloadURL":
                                        DownloadURL = Reader.Value;
                                        break;
                                    case "Details":
                                        details = Reader.Value;
                                        break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only this exact message text is shown as a connection error; any other failure
                // shows its raw message.
                if (ex.Message == "The remote name could not be resolved: 'www.dropbox.com'")
                    MessageBox.Show("Unable to connect to the download server", "Network Error");
                else
                    MessageBox.Show(ex.Message);
                return;
            }
            finally
            {
                // Runs on both success and failure, including after the return in the catch.
                if (Reader != null)
                    Reader.Close();
            }

            if (Assembly.GetExecutingAssembly().GetName().Version.CompareTo(LatestVersion) < 0)  // a new version must be available
            {
                RequestAnswer();
                if (dr == DialogResult.Yes)
                {
                    try
                    {
                        Process proc = new Process();
                        proc.StartInfo.CreateNoWindow = false;
                        proc.StartInfo.ErrorDialog = true;
                        proc.StartInfo.UseShellExecute = false;
                        Uri downloadUri;
                        // Only absolute http or https links are opened; anything else gets a
                        // message instead.
                        if (Uri.TryCreate(DownloadURL, UriKind.Absolute, out downloadUri) &&
                            (downloadUri.Scheme == Uri.UriSchemeHttp || downloadUri.Scheme == Uri.UriSchemeHttps))
                        {
                            Process p = Process.Start(downloadUri.AbsoluteUri);
                            // Process.Start can return null when no new process is created, so
                            // there is nothing to wait on.
                            if (p != null)
                            {
                                // Blocks the calling thread until the started process exits.
                                p.WaitForExit();
                                p.Dispose();
                            }
                        }
                        else
                        {
                            MessageBox.Show("The download link is not a valid web address", "Update Check");
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            else
            {
                if (ManualCheck)
                    MessageBox.Show("You are running the latest version: " + LatestVersion?.ToString(), "Update Check");
            }
        }

        private void RequestAnswer()
        {
            RequestAnswer YesNoCnl = new RequestAnswer();
            // LatestVersion is set here because the caller only prompts after a negative
            // comparison.
            YesNoCnl._Message = "There is an update available to Version " + LatestVersion.ToString() + "\r\nDo you wish to download the update Y/N/Cancel";
            YesNoCnl._Changes = details;
            // The result goes into the field so CheckForUpdate can act on it after this returns.
            dr = YesNoCnl.ShowDialog();
            YesNoCnl.Dispose();
        }

    }
}
