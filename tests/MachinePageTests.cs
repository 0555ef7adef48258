using System.Linq;
using System.Windows.Forms;
using Xunit;

public class MachinePageTests
{
    [Fact]
    public void Discovery_ShowsTheBoxesUnderTheUnassignedRoot()
    {
        Boxes.Start();
        using (var app = new App())
        {
            var tree = app.C<TreeView>("TreeView_machinegroup");
            Ui.Wait(() => Ui.Run(() => tree.Nodes[0].Nodes.Count) == 3, 20000, "three boxes");
            var names = Ui.Run(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToList());
            Assert.Contains(names, n => n.StartsWith("02:00:00:00:00:01"));
            Assert.Contains("box1 GetProp persist.midenex.merge.useType = 110", Boxes.LogText());
        }
    }
}
