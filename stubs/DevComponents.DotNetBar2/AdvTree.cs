// Stand-in for DevComponents DotNetBar's AdvTree (DevComponents.DotNetBar2.dll), which no package
// registry serves: a small working tree control on top of the WinForms TreeView, with only the
// members that frmMain calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eCornerType
    {
        Square
    }

    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public string Name { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
    }
}

namespace DevComponents.AdvTree
{
    using DevComponents.DotNetBar;

    public enum eExpandButtonType
    {
        Image
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int x, int y)
        {
            Node = node;
            Button = button;
            X = x;
            Y = y;
        }

        public Node Node { get; private set; }
        public MouseButtons Button { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
    }

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public class Node : TreeNode
    {
        public Node()
        {
            Nodes = new NodeCollection(base.Nodes);
        }

        public Node(string text) : this()
        {
            Text = text;
        }

        public new NodeCollection Nodes { get; private set; }

        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                {
                    Expand();
                }
                else
                {
                    Collapse();
                }
            }
        }

        public new Node PrevNode
        {
            get { return (Node)base.PrevNode; }
        }

        public new Node NextNode
        {
            get { return (Node)base.NextNode; }
        }
    }

    public class NodeCollection
    {
        private TreeNodeCollection nodes;

        internal NodeCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public Node this[int index]
        {
            get { return (Node)nodes[index]; }
        }

        public void Add(Node node)
        {
            nodes.Add(node);
        }

        public void Insert(int index, Node node)
        {
            nodes.Insert(index, node);
        }

        public void Clear()
        {
            nodes.Clear();
        }
    }

    public class AdvTree : TreeView, ISupportInitialize
    {
        public AdvTree()
        {
            Nodes = new NodeCollection(base.Nodes);
            BackgroundStyle = new ElementStyle();
            Styles = new List<ElementStyle>();
        }

        public new event AdvTreeNodeCancelEventHandler BeforeExpand;

        public event TreeNodeMouseEventHandler NodeClick;

        public new NodeCollection Nodes { get; private set; }

        public new Node SelectedNode
        {
            get { return (Node)base.SelectedNode; }
            set { base.SelectedNode = value; }
        }

        public ElementStyle BackgroundStyle { get; private set; }
        public ElementStyle NodeStyle { get; set; }
        public ElementStyle NodeStyleSelected { get; set; }
        public List<ElementStyle> Styles { get; private set; }
        public Size ExpandButtonSize { get; set; }
        public eExpandButtonType ExpandButtonType { get; set; }
        public Image ExpandImage { get; set; }
        public Image ExpandImageCollapse { get; set; }
        public Color ExpandLineColor { get; set; }
        public int ExpandWidth { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Only three values reach the underlying TreeView: the background color, the expand-line
        /// color and the node text color. Styles, NodeStyleSelected, corner types, fonts and the
        /// expand-button images and sizes are stored but never drawn in this stub, unlike
        /// DotNetBar's AdvTree, which renders nodes with them.
        /// </summary>
        public void EndInit()
        {
            BackColor = BackgroundStyle.BackColor;
            LineColor = ExpandLineColor;
            if (NodeStyle != null)
            {
                ForeColor = NodeStyle.TextColor;
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            AdvTreeNodeCancelEventArgs args = new AdvTreeNodeCancelEventArgs((Node)e.Node);
            if (BeforeExpand != null)
            {
                BeforeExpand(this, args);
            }
            e.Cancel = args.Cancel;
            base.OnBeforeExpand(e);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (HitTest(e.Location).Location == TreeViewHitTestLocations.PlusMinus)
            {
                return;
            }
            SelectedNode = (Node)e.Node;
            if (NodeClick != null)
            {
                NodeClick(this, new TreeNodeMouseEventArgs((Node)e.Node, e.Button, e.X, e.Y));
            }
        }
    }
}
