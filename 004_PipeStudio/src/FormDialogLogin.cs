/*
 * Runs a borderless cloud login dialog that checks the stored token on load and shows either a
 * login form or a logged-in view with a logout button. The load handler translates the controls
 * and then calls RefreshUiByTokenAsync, which picks ShowLoggedUi or ShowLoginUi. Those two methods
 * set btnLogin.Tag to "LOGIN" or "LOGOUT", and btnLogin_Click reads that tag to decide what to do.
 * A successful login or any logout closes the dialog with OK, while Escape and the close controls
 * return Cancel.
 */
using NLog;
using PipeStudio.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class FormDialogLogin : Form
    {
        #region VARIABILI MEMBRO
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        #endregion

        public FormDialogLogin()
        {
            // Errors while building the layout are logged rather than thrown, so constructing the
            // dialog does not fail.
            try
            {
                InitializeComponent();
                pnlMain.Select();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private async void FormDialogLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // Translation runs before the token check, so the texts that ShowLoggedUi or
                // ShowLoginUi set through GET_String are applied after it.
                PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlMain), RAM_Globale.Instance.Dictionary);
                await RefreshUiByTokenAsync();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private async Task RefreshUiByTokenAsync()
        {
            // Clears any earlier status message before the view is chosen again.
            SetStatus(string.Empty, false);

            var isValid = false;

            try
            {
                // An exception during validation is logged and counted as an invalid token, so the
                // dialog falls back to the login fields.
                isValid = await PipeCloud.Instance.ValidateTokenAsync();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                isValid = false;
            }

            if (isValid)
            {
                ShowLoggedUi();
            }
            else
            {
                ShowLoginUi();
            }
        }

        /// <summary>
        /// Hides the credential inputs, shows who is logged in, turns the main button into logout
        /// through its Tag, and reveals the close button.
        /// </summary>
        private void ShowLoggedUi()
        {
            lblAcceptation.Visible = true;
            lnkPrivacyPolicy.Visible = true;
            lnkTemsOfUse.Visible = true;

            // Nascondo campi di login
            var loginVisible = false;
            lnkCreateAccount.Visible = loginVisible;
            lblPassword.Visible = loginVisible;
            lblUsername.Visible = loginVisible;
            lnkForgottenPassword.Visible = loginVisible;
            lblUseCloudCredentials.Visible = loginVisible;
            tbUser.Visible = loginVisible;
            tbPass.Visible = loginVisible;

            // Mostro etichetta utente loggato
            lblLoggedInAs.Visible = true;
            // If GET_String returns "Logged in as" and CurrentUser is "user1", the label reads
            // "Logged in as user1".
            lblLoggedInAs.Text = PipeFunction.GET_String("_LoggedInAs") + " " + PipeCloud.Instance.CurrentUser;

            // Cambio bottone
            btnLogin.Text = PipeFunction.GET_String("_logout");
            btnLogin.Tag = "LOGOUT";

            // Mostro pulsante chiudi per gli utenti già loggati
            btnClose.Visible = true;
        }

        /// <summary>
        /// Mirrors ShowLoggedUi: it shows the inputs, fills the user name from the global store and
        /// always clears the password field.
        /// </summary>
        private void ShowLoginUi()
        {
            lblAcceptation.Visible = true;
            lnkPrivacyPolicy.Visible = true;
            lnkTemsOfUse.Visible = true;

            // Mostro campi di login
            var loginVisible = true;
            lnkCreateAccount.Visible = loginVisible;
            lblPassword.Visible = loginVisible;
            lblUsername.Visible = loginVisible;
            lnkForgottenPassword.Visible = loginVisible;
            lblUseCloudCredentials.Visible = loginVisible;
            tbUser.Visible = loginVisible;
            tbPass.Visible = loginVisible;

            tbUser.Text = RAM_Globale.Instance.i_cloud_user;
            tbPass.Text = string.Empty;

            // Nascondo etichetta utente loggato
            lblLoggedInAs.Visible = false;
            lblLoggedInAs.Text = string.Empty;

            // Cambio bottone
            btnLogin.Text = PipeFunction.GET_String("_Login");
            btnLogin.Tag = "LOGIN";

            // Nascondo il tasto chiudi se non loggato
            btnClose.Visible = false;
        }

        /// <summary>
        /// A null text becomes an empty string, so the label never holds null.
        /// </summary>
        private void SetStatus(string text, bool visible)
        {
            lblRes.Visible = visible;
            lblRes.Text = text ?? string.Empty;
        }

        private async void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag is not set in the designer, so a click before either view has run is
                // ignored.
                var action = btnLogin.Tag as string;

                if (string.IsNullOrWhiteSpace(action))
                    return;

                // The button is disabled and shows "..." while the cloud call is pending, which
                // blocks repeated clicks.
                btnLogin.Enabled = false;
                btnLogin.Text = "...";

                if (action == "LOGIN")
                {
                    SetStatus(PipeFunction.GET_String("_Authenticating"), true);

                    // UI -> RAM
                    RAM_Globale.Instance.i_cloud_user = tbUser.Text;
                    // The credentials are copied to the global store before the call, so a failed
                    // attempt still leaves the user name for ShowLoginUi to fill in next time.
                    RAM_Globale.Instance.i_cloud_password = tbPass.Text;

                    var ok = await PipeCloud.Instance.LoginAsync(tbUser.Text, tbPass.Text);

                    // On failure the dialog stays open, shows the error text and restores the
                    // button so the user can retry.
                    if (ok)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        SetStatus(PipeFunction.GET_String("_Login Error"), true);
                        btnLogin.Enabled = true;
                        btnLogin.Text = PipeFunction.GET_String("_Login");
                    }

                    return;
                }

                if (action == "LOGOUT")
                {
                    SetStatus(PipeFunction.GET_String("_User logged out"), true);

                    // The caller gets OK for both logout and login, so DialogResult alone does not
                    // tell the two apart.
                    await PipeCloud.Instance.LogoutAsync();

                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }

                // This line is reached only when the Tag holds a value other than LOGIN or LOGOUT.
                btnLogin.Enabled = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                SetStatus(ex.Message, true);
                btnLogin.Enabled = true;
            }
        }

        /// <summary>
        /// Also wired to lnkLogin, so "continue without login" returns Cancel just as the close
        /// button does.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// KeyPreview on the form sends key presses here before the focused control gets them.
        /// Enter runs the same path as clicking the main button.
        /// </summary>
        private async void FormDialogSolution_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == (int)Keys.Escape)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                if (e.KeyChar == (int)Keys.Enter)
                {
                    var action = btnLogin.Tag as string;

                    if (action == "LOGIN")
                    {
                        await Task.Run(() => { });
                    }

                    btnLogin_Click(sender, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void lnk_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The designer's Tag values choose which URL Process.Start opens. An unrecognised
                // tag does nothing, and any exception is logged by its message only.
                var link = sender as LinkLabel;

                switch (link.Tag.ToString())
                {
                    case "NewAccount":
                        Process.Start(PipeStatic.REGISTRATION_URL);
                        break;

                    case "ForgottenPassword":
                        Process.Start(PipeStatic.FORGOT_PASSWORD_URL);
                        break;

                    case "PrivacyPolicy":
                        Process.Start(PipeStatic.CLOUD_PRIVACYPOLICY_URL);
                        break;

                    case "TermsOfUse":
                        Process.Start(PipeStatic.CLOUD_TOS_URL);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.Message);
            }
        }
    }
}
