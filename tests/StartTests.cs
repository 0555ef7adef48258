/*
 * Verifies the startup state: the tree's first node text, the loopback address in the IP list, and
 * a visible machine-list group.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_OpensOnTheMachinePage_WithTheUnassignedRootAndTheLocalAddresses()
    {
        // The using block disposes the app even when an assertion throws.
        using (var app = new App())
        {
            var tree = app.C<TreeView>("TreeView_machinegroup");
            Assert.Equal("待分配", Ui.Run(() => tree.Nodes[0].Text));
            Assert.Contains("127.0.0.1", Ui.Run(() => app.C<ListBox>("listBox_ip").Items.Cast<object>().Select(o => o.ToString()).ToList()));
            Assert.True(Ui.Run(() => app.C<GroupBox>("groupBox_machinelist_group").Visible));
        }
    }
}
