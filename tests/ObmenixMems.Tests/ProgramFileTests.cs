using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ObmenixMems.Tests
{
	public class ProgramFileTests
	{
		[Fact]
		public void NewTableSavedAsEcp()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				h.Click("toolStripMenuItemFileNew");
				h.Click("_buttonAddRow");
				Assert.Equal(1, h.Grid.Rows.Count);
				string path = Path.Combine(h.Dir, "dev.ecp");
				SaveFileDialog save = h.Control<SaveFileDialog>("_saveFileDialog");
				h.OnDialog = f => ProgramHarness.AcceptFile(save, f, path);
				h.Click("toolStripMenuItemFileSaveAs");
				Assert.True(File.Exists(path), string.Join("|", h.Messages));
				Assert.Equal("等価回路パラメータ表 dev.ecp", h.Form.Text);
			}
		}
	}
}
