using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Xunit;

namespace Garvanex.Tests
{
    public class MessageBoxTests
    {
        [Fact]
        public void ShowMessageBox_ReturnsTheClickedButton()
        {
            string caption = null;
            var result = DialogDriver.Drive(
                () => DialogUtils.ShowMessageBox("Caption", "Header", "Text", MessageBoxButtons.YesNo, MessageBoxIcon.Question),
                form =>
                {
                    caption = form.Text;
                    var buttons = DialogDriver.All(form).OfType<IButtonControl>().Cast<Control>().Where(x => x.Visible).ToList();
                    ((IButtonControl)buttons.First(b => b.Text.Contains("Нет") || b.Text.Contains("No"))).PerformClick();
                });
            Assert.Equal("Caption", caption);
            Assert.Equal(DialogResult.No, result.DialogResult);
        }
    }
}
