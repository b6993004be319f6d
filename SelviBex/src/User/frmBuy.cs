/*
 * Drives a purchase dialog. It reads price, discount, contact and payment-account values from
 * Config, and lets the user pick a term, a payment method and a referee. It keeps a generated
 * order message and an expiry date in step with those choices. Changes of term or payment method,
 * and an accepted referee, all go through SetPrice, which rebuilds the message through
 * EmailContent and CalculateDollar. The referee lives on the current SelviBexIdentity, so it is
 * shared with the rest of the program and is read afresh on each recalculation. Sending saves the
 * message text and closes the form.
 */
using System;
using System.Windows.Forms;
using Csla;
using SelviBex.Library;
using SelviBex.Library.Security;
using System.Diagnostics;

namespace SelviBex.User
{
    public partial class frmBuy : Form
    {
        /// <summary>
        /// Cached yearly price. Zero means it has not been read yet, so a configured price of 0 is
        /// read again on every access.
        /// </summary>
        private double mPrice = 0;

        public double Price
        {
            get
            {
                if (mPrice == 0)
                {
                    // An empty Price setting falls back to 299. A non-numeric setting makes
                    // double.Parse throw.
                    string strPrice = string.IsNullOrEmpty(Config.GetConfig(Configs.Price.ToString())) ? "299" : Config.GetConfig(Configs.Price.ToString());
                    mPrice = double.Parse(strPrice);
                }

                return mPrice;
            }
        }
        /// <summary>
        /// Placeholder matched inside the designer texts. In "${Discount}" only the braced part is
        /// replaced, so a discount of 20 shows as "$20".
        /// </summary>
        private static string mStrDiscount = "{Discount}";
        /// <summary>
        /// Per-year saving applied once for credit card and once for a referee; frmPay_Load
        /// replaces it with the Discount setting.
        /// </summary>
        private double mDiscount = 20;

        public frmBuy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All three payment radio buttons share this handler, so a switch fires it for the button
        /// that clears and for the one that gets checked. If neither credit card nor RegNow is
        /// checked, it falls through to the Paypal account.
        /// </summary>
        private void rdoCreditCard_CheckedChanged(object sender, EventArgs e)
        {
            SetPrice();

            if (rdoCreditCard.Checked)
            {
                this.txtPayAccount.Text = Config.GetConfig(Configs.CreditCard.ToString());
                return;
            }

            if (rdoRegNow.Checked)
            {
                txtPayAccount.Text = "RegNow: " + Config.GetConfig(Configs.RegNow.ToString());
                return;
            }

            this.txtPayAccount.Text = Config.GetConfig(Configs.Paypal.ToString());
        }

        private void frmPay_Load(object sender, EventArgs e)
        {
            txtContact.Text = txtContact.Text.Replace("{Contact}", Config.GetConfig(Configs.Contact.ToString()));
            lblTip.Text = lblTip.Text.Replace("{Contact}", Config.GetConfig(Configs.Contact.ToString()));
            this.Text += " ($" + Price.ToString() + "/Year)";

            // Prefills the referee already stored on the identity. The as-cast assumes the current
            // identity is a SelviBexIdentity.
            txtReferee.Text = string.IsNullOrEmpty((Csla.ApplicationContext.User.Identity as SelviBexIdentity).Referee)
                ? string.Empty : (Csla.ApplicationContext.User.Identity as SelviBexIdentity).Referee;
            this.txtPayAccount.Text = Config.GetConfig(Configs.CreditCard.ToString());
            string strDiscount = Config.GetConfig(Configs.Discount.ToString());
            // Must run before SelectedIndex is set, because that assignment raises
            // SelectedIndexChanged and so calls SetPrice, which uses mDiscount.
            mDiscount = double.Parse(strDiscount == string.Empty ? "20.0" : strDiscount);

            this.cbxMonths.SelectedIndex = 2;
            SetPrice();
            lblNicknameDeclare.Text = lblNicknameDeclare.Text.Replace(mStrDiscount, mDiscount.ToString());
            gpPayMethod.Text = gpPayMethod.Text.Replace(mStrDiscount, mDiscount.ToString());

            if (!string.IsNullOrEmpty(frmSettings.User.UserMsg))
            {
                txtEmailContent.Text = frmSettings.User.UserMsg;
            }
        }

        private void btnCheckReferee_Click(object sender, EventArgs e)
        {
            string iId = this.txtReferee.Text.Trim();
            if (string.IsNullOrEmpty(iId))
            {
                MessageBox.Show("Please input the windows live id or sid of your referee.");
                return;
            }

            // The trimmed input is compared exactly with the signed-in identity name.
            if (iId == Csla.ApplicationContext.User.Identity.Name)
            {
                MessageBox.Show("Referee can not be yourself.");
                return;
            }

            SetRefereeCommand cmd = new SetRefereeCommand(Csla.ApplicationContext.User.Identity.Name, iId);
            cmd = cmd.ExecuteServerCode();
            // A reply starting with "0" means the referee was accepted. It is then stored on the
            // identity and the price is recomputed so the second discount appears. In either case
            // the reply after its first character is shown to the user.
            if (cmd.Referee.StartsWith("0"))
            {
                (Csla.ApplicationContext.User.Identity as SelviBexIdentity).Referee = iId;
                SetPrice();
            }
            else
            {
                (Csla.ApplicationContext.User.Identity as SelviBexIdentity).Referee = string.Empty;
            }

            MessageBox.Show(cmd.Referee.Substring(1));
        }

        private void SetPrice()
        {
            // These defaults apply only when no term is selected. Each index maps to the matching
            // cbxMonths item, for example index 2 gives 12 months at 299.
            double dollar = 89.0;
            double month = 3;
            switch (cbxMonths.SelectedIndex)
            {
                case 0:
                    month = 3.0;
                    dollar = 99;
                    break;
                case 1:
                    month = 6.0;
                    dollar = 179;
                    break;
                case 2:
                    month = 12.0;
                    dollar = 299;
                    break;
                case 3:
                    month = 24.0;
                    dollar = 499;
                    break;
                case 4:
                    month = 60.0;
                    dollar = 999;
                    break;
            }

            txtEmailContent.Text = EmailContent(dollar, month);
            // The expiry is today plus the term, cast to whole months.
            this.dtpExpired.Value = DateTime.Now.AddMonths((int)month);
        }

        /// <summary>
        /// Subtracts mDiscount per year once for credit card and once more for a referee. With a
        /// discount of 20, 12 months at 299 gives 279, or 259 with a referee. For 3 months at 99,
        /// years is 0.25, giving 94.
        /// </summary>
        private double CalculateDollar(double dollar, double month)
        {
            if(dollar ==0)
            {
                dollar = Price;
            }

            double years = month / 12;

            if (rdoCreditCard.Checked)
            {
                dollar -= this.mDiscount * years;
            }

            if (!string.IsNullOrEmpty((Csla.ApplicationContext.User.Identity as SelviBexIdentity).Referee))
            {
                dollar -= this.mDiscount * years;
            }

            return dollar;
        }

        private string EmailContent(double dollar, double month)
        {
            string content = "Name:" + Csla.ApplicationContext.User.Identity.Name;

            if (!string.IsNullOrEmpty((Csla.ApplicationContext.User.Identity as SelviBexIdentity).Referee))
            {
                content += "\r\nProvide Referee  save $" + mDiscount.ToString() + "/year";
            }

            if (rdoCreditCard.Checked)
            {
                content += "\r\nPay by CreditCard save $" + mDiscount.ToString() + "/year";
            }

            // SelectedItem must be set here. SetPrice is first reached from the SelectedIndex
            // assignment in frmPay_Load.
            content += "\r\nRegister for " + cbxMonths.SelectedItem.ToString();
            content += "\r\nPayable:$" + CalculateDollar(dollar, month).ToString();
            content += "\r\n\r\n";
            content += "Add your additional information here(This will help us to confirm your payment.):";
            return content;
        }

        private void nudYears_ValueChanged(object sender, EventArgs e)
        {
            SetPrice();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // Saves the message before closing. The follow-up text depends on which payment method
            // is checked.
            frmMessage.SaveMessage(this.txtEmailContent.Text.Trim());
            string strInfo = "Your message has been sent to administrator, ";
            if (this.rdoCreditCard.Checked)
            {
                strInfo += "\r\nPlease go to bank to pay for it, thanks!";
            }
            else if (this.rdoRegNow.Checked)
            {
                strInfo += "\r\nPlease go to RegNow to pay for it, thanks!";
            }
            else
            {
                strInfo += "\r\nPlease go to Paypal(www.PayPal.com) to pay for it, thanks!";
            }

            strInfo += "\r\nWe will check your payment and approve you to formal user within 24 hours.";
            MessageBox.Show(strInfo);
            this.Close();

        }

        private void txtPayAccount_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Opens the clicked link in iexplore.exe rather than in the default browser.
            Process.Start("iexplore.exe", e.LinkText);
        }
    }
}
