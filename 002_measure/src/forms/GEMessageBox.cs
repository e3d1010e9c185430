/*
 * Offers static helpers that show a message with a chosen icon and either an OK or an OK/Cancel
 * button pair, returning the user's DialogResult. Key-based helpers fetch localised text through
 * LanguageResource and pass it to the matching Raw helper or to Show, which maps the message type
 * to an icon and calls the standard MessageBox with an empty caption. The form itself has its own
 * styled layout whose buttons set DialogResult and close it.
 */
namespace measure.forms
{
    using Localisation;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class GEMessageBox : Form
    {
        public GEMessageBox()
        {
            // Controls exist only after InitializeComponent, so the label colour and the localised
            // button captions, which replace the designer's fixed texts, must be set after it.
            InitializeComponent();
            messageLabel.ForeColor = Color.Black;
            okButton.Text = LanguageResource.GetString("ok");
            cancelButton.Text = LanguageResource.GetString("cancel");
        }

        public enum ButtonSet
        {
            Ok,
            CancelOk
        }

        public enum MessageType
        {
            Info,
            Warning,
            Exception,
            Question
        }

        public static DialogResult ShowInfo(string messageKey)
        {
            return Show(LanguageResource.GetString(messageKey), ButtonSet.Ok, MessageType.Info);
        }

        public static DialogResult ShowWarning(string messageKey)
        {
            return Show(LanguageResource.GetString(messageKey), ButtonSet.Ok, MessageType.Warning);
        }

        public static DialogResult ShowException(string messageKey)
        {
            return ShowRawException(LanguageResource.GetString(messageKey));
        }

        public static DialogResult ShowQuestion(string messageKey)
        {
            // Among the helpers, only questions get both Cancel and OK.
            return ShowRawQuestion(LanguageResource.GetString(messageKey));
        }

        public static DialogResult ShowRawQuestion(string message)
        {
            return Show(message, ButtonSet.CancelOk, MessageType.Question);
        }

        public static DialogResult ShowRawException(string message)
        {
            return Show(message, ButtonSet.Ok, MessageType.Exception);
        }

        public static DialogResult ShowRawWarning(string message)
        {
            return Show(message, ButtonSet.Ok, MessageType.Warning);
        }

        public static DialogResult ShowRawInfo(string message)
        {
            return Show(message, ButtonSet.Ok, MessageType.Info);
        }

        private static MessageBoxIcon GetIcon(MessageType messageType)
        {
            switch (messageType)
            {
                case MessageType.Info: return MessageBoxIcon.Asterisk;
                case MessageType.Warning: return MessageBoxIcon.Exclamation;
                case MessageType.Exception: return MessageBoxIcon.Hand;
                case MessageType.Question: return MessageBoxIcon.Question;
                // Reached only by values outside the four named types, such as an integer cast to
                // MessageType.
                default: throw new ApplicationException("Unknown message type.");
            }
        }

        public static DialogResult Show(string message, ButtonSet buttonSet, MessageType messageType)
        {
            // Any button set other than Ok shows OK and Cancel.
            return MessageBox.Show(message, "", buttonSet == ButtonSet.Ok ? MessageBoxButtons.OK : MessageBoxButtons.OKCancel, GetIcon(messageType));
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The value set here is what a ShowDialog call on this form returns.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
