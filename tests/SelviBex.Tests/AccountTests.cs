using System;
using System.Linq;
using System.Windows.Forms;
using ApplicationContext = Csla.ApplicationContext;
using SelviBex.Library;
using SelviBex.Library.Security;
using SelviBex.User;
using Xunit;
using static SelviBex.Tests.Reflect;

namespace SelviBex.Tests
{
    /// <summary>Settings, Buy Now, Rewards and the system message (see Dialogs in TestSupport).</summary>
    public class AccountTests : SignedIn
    {
        /// <summary>
        /// Valid only while the signed-in principal's identity is a SelviBexIdentity.
        /// </summary>
        static SelviBexIdentity Identity => (SelviBexIdentity)ApplicationContext.User.Identity;

        static string Mail(frmBuy buy) => Field<TextBox>(buy, "txtEmailContent").Text;

        [Fact]
        public void Settings_ShowsTheSid_SavesShowSid_AndMyTemplateOwnerFollows()
        {
            string me = Dialogs.SignIn(SystemRole.Server);
            Dialogs.Share("s", ShareLevel.None);
            string owner = null, title = null;
            Dialogs.Run(() =>
            {
                var uc = Dialogs.MyTemplate();
                var settings = new frmSettings();
                settings.Show();
                title = settings.Text;
                Field<CheckBox>(settings, "chkShowSid").Checked = true;
                Click(settings, "OK_Click");
                owner = Field<ListView>(uc, "lvTemplate").Items[0].Text;
            });
            // The Sid appears in the title.
            Assert.Equal("Settings(Your Sid:" + Identity.Sid + ")", title);
            Assert.True(Dialogs.UserRow(me).ShowSid);
            // With ShowSid set, the owner column shows the Sid instead of the name.
            Assert.Equal(Identity.Sid.ToString(), owner);
        }

        [Fact]
        public void Buy_PriceByTermAndMethod()
        {
            Dialogs.SignIn();
            Dialogs.Run(() =>
            {
                var buy = new frmBuy();
                buy.Show();
                Assert.Equal("Buy Now ($299/Year)", buy.Text);
                // The mail of the default term, before any term or method is picked.
                Assert.Contains("Register for 12 Months\r\nPayable:$279", Mail(buy));
                var months = Field<ComboBox>(buy, "cbxMonths");
                // Each tuple is a month index, a payment radio button, the expected payable amount
                // and the account text. Index 3 comes twice, with PayPal (499) and card (459), so
                // the price depends on the method as well as the term.
                foreach (var c in new[] { Tuple.Create(0, "rdoCreditCard", "94", "http://127.0.0.1/pay/creditcard"), Tuple.Create(3, "rdoPaypal", "499", "pay@example.com"),
                    Tuple.Create(4, "rdoRegNow", "999", "RegNow: http://127.0.0.1/pay/regnow"), Tuple.Create(3, "rdoCreditCard", "459", "http://127.0.0.1/pay/creditcard") })
                {
                    months.SelectedIndex = c.Item1;
                    Field<RadioButton>(buy, c.Item2).Checked = true;
                    Assert.EndsWith("Payable:$" + c.Item3 + "\r\n\r\nAdd your additional information here(This will help us to confirm your payment.):", Mail(buy));
                    Assert.Equal(c.Item4, Field<RichTextBox>(buy, "txtPayAccount").Text);
                }
            });
        }

        [Fact]
        public void Buy_CheckReferee_Empty_Oneself_Unknown_Accepted()
        {
            string referee = Dialogs.SignIn(SystemRole.Server);
            int refereeSid = Identity.Sid;
            string me = Dialogs.SignIn();
            string mail = null;
            var texts = Dialogs.Run(() =>
            {
                var buy = new frmBuy();
                buy.Show();
                var box = Field<MaskedTextBox>(buy, "txtReferee");
                // In order: blank, own name, own Sid, an unknown name, the referee's Sid. Each
                // click yields one text, and only the last sets the referee. That is why the
                // payable amount drops from 279 to 259.
                foreach (string r in new[] { " ", me, Identity.Sid.ToString(), "nobody" + me, refereeSid.ToString() })
                {
                    box.Text = r;
                    Click(buy, "btnCheckReferee_Click");
                }
                mail = Mail(buy);
            });
            Assert.Equal(new[] { "Please input the windows live id or sid of your referee.", "Referee can not be yourself.", "Referee can not be yourself.",
                "No user has the name or Sid nobody" + me + ".", "Referee set to " + referee + "." }, texts);
            Assert.Contains("Provide Referee  save $20/year", mail);
            Assert.Contains("Payable:$259", mail);
            Assert.Equal(referee, Dialogs.UserRow(me).Referee);
        }

        [Fact]
        public void Buy_OK_SendsTheMessage_ThatTheNextBuyNowShows()
        {
            string me = Dialogs.SignIn(SystemRole.Server);
            string again = null;
            var texts = Dialogs.Run(() =>
            {
                var buy = new frmBuy();
                buy.Show();
                Field<TextBox>(buy, "txtEmailContent").Text = "paid by card";
                Click(buy, "OK_Click");
                // A fresh form, so the mail shown is the message that OK saved.
                buy = new frmBuy();
                buy.Show();
                again = Mail(buy);
            });
            Assert.StartsWith("Your message has been sent to administrator, \r\nPlease go to bank", texts.Single());
            Assert.Equal("paid by card", Dialogs.UserRow(me).UserMsg);
            Assert.Equal("paid by card", again);
        }

        // A new (trial) user saves his message under BizUser's edit rule, and the referee set before
        // OK stays: the row is fetched again, not the one read at sign-in.
        [Fact]
        public void Buy_SetRefereeThenOK_OfATrialUser_KeepsTheRefereeAndTheMessage()
        {
            string referee = Dialogs.SignIn(SystemRole.Server);
            string me = Dialogs.SignIn();
            Dialogs.Run(() =>
            {
                var buy = new frmBuy();
                buy.Show();
                Field<MaskedTextBox>(buy, "txtReferee").Text = referee;
                Click(buy, "btnCheckReferee_Click");
                Field<TextBox>(buy, "txtEmailContent").Text = "paid by card";
                Click(buy, "OK_Click");
            });
            Assert.Equal(new[] { referee, "paid by card" }, new[] { Dialogs.UserRow(me).Referee, Dialogs.UserRow(me).UserMsg });
        }

        [Fact]
        public void Rewards_ListsThePupils_AndTheRewardRate()
        {
            string referee = Dialogs.SignIn(SystemRole.Server);
            string pupil = Dialogs.SignIn();
            // The referee is set before signing in as the referee, so Rewards lists the pupil.
            new SetRefereeCommand(pupil, referee).ExecuteServerCode();
            Dialogs.SignIn(referee);
            Dialogs.Run(() =>
            {
                var rewards = new frmRewards();
                rewards.Show();
                var row = Field<ListView>(rewards, "lvPupils").Items.Cast<ListViewItem>().Single();
                Assert.Equal(new[] { pupil, "Server,Trial", "0" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("Your reward rate: 10%", Field<Label>(rewards, "lblRate").Text);
            });
        }

        /// <summary>Sets the system message of user (signed in) and shows frmMessage; returns the text it shows.</summary>
        static string ShowMessage(string user)
        {
            // A separate context writes the message and submits it, so frmMessage reads it from
            // the database. IsRead is false, so it counts as unread.
            using (var ctx = Dialogs.Db())
            {
                var row = ctx.Users.Single(u => u.UserName == user);
                row.SysMsg = "renew soon";
                row.IsRead = false;
                ctx.SubmitChanges();
            }
            string shown = null;
            Dialogs.Run(() =>
            {
                var message = new frmMessage();
                message.Show();
                shown = Field<TextBox>(message, "txtMessage").Text;
            });
            return shown;
        }

        [Fact]
        public void Message_ShowsTheSystemMessage_MarksItRead_AndSaveMessageKeepsTheUsersMessage()
        {
            string me = Dialogs.SignIn();
            Assert.Equal("renew soon", ShowMessage(me));
            Assert.True(Dialogs.UserRow(me).IsRead);
            // Runs after Dialogs.Run, against the same signed-in user.
            frmMessage.SaveMessage("thanks");
            Assert.Equal("thanks", Dialogs.UserRow(me).UserMsg);
        }
    }
}
