using System;
using System.Threading.Tasks;
using Xunit;

// Mail and chat (notes/jobs.md 2.N, 2.O), opened from the HUD's community menu (VBtnMail: large popup 29 with the inbox, notices
// and sent tabs; VBtnChatting: large popup 43). A second player is a second account and character in another Player run against
// the same server, with its own prefs file; for chat both Players run at once, as the server pushes CHATMSG to those connected.
public static class MailChatJobs
{
    static readonly string[] OpenMail = { "click VBtnMail", "wait 1" };
    static readonly string[] OpenChat = { "click VBtnChatting", "wait 1" };

    public class Mail
    {
        [Fact]
        public void AMailSentToANicknameIsInThatPlayersInboxAndIsAnsweredWithReply()
        {
            using var game = new PlayerRun();
            game.Run(City.SignUpAndEnter("bob@mail.test", "Bob"));
            var a = game.RunOnAnotherDevice(City.SignUpAndEnter("ann@mail.test", "Ann").Then(OpenMail).Then("click UI_MAIL_BTN_NEW",
                "type MailTo Bob", "type MailTitle Grain", "type MailBody Send grain to Rome.", "click MailSendBtn", "wait 1",
                "show VMMsgPopup", "click Okbtn", "click VLargePopupBtn3", "wait 1", "show SendMailTap(Clone)"));
            Assert.Contains("lb_MsgText \"The mail was sent.\"", a[^5]);
            Assert.Contains("UI_MAIL_USER_NAME \"Bob\"\n    UI_MAIL_TITLE_24 \"Grain\"\n    UI_MAIL_TEMPLATE_24 \"Send grain to Rome.", a[^1]);
            var b = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn").Then(OpenMail)
                .Then("show MailList", "click BtnMailList0", "wait 1", "show MailTap(Clone)", "click UI_MAIL_BTN_REPLY", "show SendForm"));
            Assert.Contains("Sprite (mail02) sprite mail02\n    UI_MAIL_SENDER \"Ann\"\n    UI_MAIL_TITLE_24 \"Grain\"", b[^6]);
            Assert.Contains("Sprite (mail02) sprite mail01", b[^3]);
            Assert.Contains("UI_MAIL_SENDER \"Ann\"\n    UI_MAIL_USER_NAME \"Bob\"\n    UI_MAIL_TITLE_24 \"Grain\"", b[^3]);
            Assert.Contains("MailTo input \"\" (button)\n    UI_MAIL_SEND_TIPS1 \"Ann\"", b[^1]);
        }

        [Fact]
        public void TheInboxIsEmptiedWithDeleteAllAndASentMailWithDelete()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("tia@mail.test", "Tia").Then(OpenMail).Then("click UI_MAIL_BTN_NEW", "type MailTo Tia",
                "type MailTitle Note", "type MailBody Remember the tax.", "click MailSendBtn", "wait 1", "click Okbtn",
                "click VLargePopupBtn2", "wait 1", "click VLargePopupBtn1", "wait 1", "show MailList",
                "click UI_MAIL_BTN_DEL_ALL", "show VMMsgPopup", "click Okbtn", "wait 1", "show MailTap(Clone)",
                "click VLargePopupBtn3", "wait 1", "show MailList", "click UI_MAIL_BTN_DEL", "click Okbtn", "wait 1", "show SendMailTap(Clone)"));
            Assert.Contains("UI_MAIL_TITLE_24 \"Note\"", o[^13]);
            Assert.Contains("lb_MsgText \"Delete the mail?\"", o[^11]);
            Assert.DoesNotContain("BtnMailList", o[^8]);
            Assert.Contains("UI_MAIL_TITLE_24 \"Note\"", o[^5]);
            Assert.DoesNotContain("BtnMailList", o[^1]);
        }
    }

    public class Chat
    {
        // Both players sign up at once; Ann speaks a few seconds after entering, Bob listens longer, then whispers back from her name.
        [Fact]
        public void AMessageReachesTheOtherPlayerAndTheTickerAndAWhisperGoesBackFromTheName()
        {
            using var game = new PlayerRun();
            var bob = Task.Run(() => game.Run(City.SignUpAndEnter("bob@mail.test", "Bob").Then(OpenChat).Then("wait 12", "show Chat",
                "show UIChat", "click lb_chatMsg(Clone)", "show ChatUserName", "click OkBtn", "type InputBtn see you", "click EnterBtn", "wait 2",
                "show ChatJumptBtn")));
            var ann = Task.Run(() => game.RunOnAnotherDevice(City.SignUpAndEnter("ann@mail.test", "Ann").Then("wait 3").Then(OpenChat).Then(
                "type InputBtn hello all", "click EnterBtn", "wait 2", "click ChatTap2", "type InputBtn hello romans", "click EnterBtn",
                "wait 15", "show Chat", "show UIChat")));
            var b = bob.Result;
            var a = ann.Result;
            Assert.Contains("lb_chatMsg(Clone) \"[All] Ann: hello all\" (button)\n  lb_chatMsg(Clone) \"[Country] Ann: hello romans\"", b[^9]);
            Assert.Contains("lb_chat \"[Country] Ann: hello romans\"", b[^8]);
            Assert.Contains("NameInputLabel \"Ann\"", b[^6]);
            Assert.Contains("ChatTypeLabel \"Ann\"", b[^1]);
            Assert.Contains("[Country] Ann: hello romans", a[^2]);
            Assert.DoesNotContain("[All] Ann: hello all", a[^2]);   // the country tab lists the country channel only
            Assert.Contains("lb_chat \"[Whisper] Bob: see you\"", a[^1]);
        }

        // --game-master: that account's log-in says isgm 1, so its chat's channel picker offers the GM channel.
        [Fact]
        public void AGameMastersChannelPickerOffersTheGmChannel()
        {
            using var game = new PlayerRun(gameMaster: "gm@mail.test");
            var o = game.Run(Start.SignUp("gm@mail.test").Then("click LogoutBtn").Then(Start.LogIn("gm@mail.test", Start.Password))
                .Then(Start.NewCharacter("ServerBtn1", "Gemma")).Then("wait 2", "click SeasonPopup/CloseBtn").Then(OpenChat).Then("click ChatJumptBtn", "show JumpBtn"));
            Assert.Contains("ChatTypeBtnGM (button)", o[^1]);
        }
    }
}
