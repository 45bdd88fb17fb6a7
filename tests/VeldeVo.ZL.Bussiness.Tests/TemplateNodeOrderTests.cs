using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Bussiness.CellNodeBuilder;
using VeldeVo.ZL.Service.TreeListOper;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class TemplateNodeOrderTests
    {
        private class Builder : CommonCellNodeBuilder
        {
            public Builder() : base(null, null, null) { }

            public void Order(List<TemplateTreeNode> nodes) => OrderNodes(nodes);
        }

        [Fact]
        public void OrderNodes_KeepsEveryChildAfterItsParent()
        {
            var nodes = new List<TemplateTreeNode>
            {
                new TemplateTreeNode { NodeId = 1, ParentId = 0 },
                new TemplateTreeNode { NodeId = 2, ParentId = 1 },
                new TemplateTreeNode { NodeId = 3, ParentId = 1 },
                new TemplateTreeNode { NodeId = 4, ParentId = 2 }
            };
            new Builder().Order(nodes);
            Assert.Equal(new[] { 1, 2, 3, 4 }, nodes.Select(n => n.NodeId));
        }
    }
}
