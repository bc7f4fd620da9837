/*
 * A TreeView that draws its own tri-state checkboxes from a state image list, in which image index
 * 0, 1 and 2 stand for unchecked, checked and mixed, while the native checkbox mode is kept off.
 * Checking a node pushes its state down to all of its descendants, then recomputes each ancestor
 * from its children, up to the root. The IgnoreActions flag is raised around these passes so the
 * Checked assignments they make do not start propagation again. Expanding a node and creating the
 * control give a state only to nodes that still have none. Clicks on the box image and the space
 * key toggle nodes, and double-click messages are dropped.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EllaRen.UI
{
    public class DSTreeView : System.Windows.Forms.TreeView
    {
        /// <summary>
        /// WndProc drops every message with this number before the base control can handle it.
        /// </summary>
        private const int DoubleClickMessage = 515; //WM_LBUTTONDBLCLK
        /// <summary>
        /// True while the control itself assigns Checked on nodes, so the AfterCheck events those
        /// assignments raise skip propagation and are not passed on to subscribers.
        /// </summary>
        private bool IgnoreActions;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;

        /// <summary>
        /// Unchecked, Checked and Mixed (0, 1, 2) double as indices into the image list built by
        /// CreateStateImageList; Uninitialized (-1) is a TreeNode's default StateImageIndex and
        /// means no state has been given yet.
        /// </summary>
        protected enum CheckedState { Uninitialized = -1, Unchecked, Checked, Mixed };
        /// <summary>
        /// Field initializers run before the constructor body, so this size is already set when
        /// InitializeComponent sizes the image list with it.
        /// </summary>
        private Size CheckboxSize = new Size(16, 16);

        private bool _CheckBoxes = false;
        /// <summary>
        /// Hides the base property: setting it rebuilds or clears the state image list, and it
        /// gates every propagation method, while the base checkbox mode is forced off in
        /// OnCreateControl.
        /// </summary>
        public new bool CheckBoxes
        {
            get { return _CheckBoxes; }
            set { _CheckBoxes = value; this.CreateStateImageList(); }
        }

        private bool _DefaultExpanded = false;
        [System.ComponentModel.Description("Whether or not the nodes are expanded by default")]
        [System.ComponentModel.DefaultValue(false)]
        public bool SetDefaultExpanded
        {
            get { return _DefaultExpanded; }
            // Expands or collapses only the nodes present at the moment of setting.
            set
            {
                _DefaultExpanded = value;
                if (_DefaultExpanded)
                {
                    this.ExpandAll();
                }
                else
                {
                    this.CollapseAll();
                }
            }
        }

        // Constructors
        public DSTreeView()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Chains to the parameterless constructor, so InitializeComponent runs before the control
        /// joins the container.
        /// </summary>
        public DSTreeView(System.ComponentModel.IContainer container) : this()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
        }

        /// <summary>
        /// The new state is pushed to the whole subtree, overwriting whatever the children had, and
        /// the ancestors are then recomputed. For example, checking a node whose children are mixed
        /// makes every descendant Checked, and may turn the parent from Mixed to Checked.
        /// </summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (IgnoreActions == false)
            {
                base.OnAfterCheck(e);

                IgnoreActions = true;
                e.Node.StateImageIndex = e.Node.Checked ? (int)CheckedState.Checked : (int)CheckedState.Unchecked;

                this.UpdateChildState(e.Node.Nodes, (CheckedState)e.Node.StateImageIndex, e.Node.Checked, false);
                this.UpdateParentState(e.Node.Parent);
                IgnoreActions = false;
            }
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);

            IgnoreActions = true;
            // Passing true only fills in children still at Uninitialized, copying the expanded
            // node's image state and Checked value, so children that already have a state keep it.
            this.UpdateChildState(e.Node.Nodes, (CheckedState)e.Node.StateImageIndex, e.Node.Checked, true);
            IgnoreActions = false;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // The native checkbox mode stays off, because the boxes come from the state image list
            // that the CheckBoxes property installs.
            base.CheckBoxes = false;

            IgnoreActions = true;
            // Gives every node in the tree that has no state yet the Unchecked state; nothing
            // happens if CheckBoxes is false.
            this.UpdateChildState(this.Nodes, CheckedState.Unchecked, false, true);
            IgnoreActions = false;
        }

        // Handle overrides
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // A Mixed or Unchecked node becomes checked and a Checked node becomes unchecked; the
            // assignment raises AfterCheck, which runs propagation.
            if (e.KeyCode == Keys.Space && this.SelectedNode != null)
            {
                // Space key was pressed
                this.SelectedNode.Checked = (this.SelectedNode.StateImageIndex == (int)CheckedState.Mixed || this.SelectedNode.StateImageIndex == (int)CheckedState.Unchecked);
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);

            TreeViewHitTestInfo hitInfo = this.HitTest(e.X, e.Y);
            // Only a click on the drawn box toggles the node; clicks on the label, indent or
            // expander return here.
            if (hitInfo == null || hitInfo.Location != TreeViewHitTestLocations.StateImage)
            {
                return;
            }

            // With tri-state images the next value is taken from the image, so Mixed goes to
            // checked; otherwise the Checked property is just flipped.
            if (this.CheckBoxes)
            {
                e.Node.Checked = (e.Node.StateImageIndex == (int)CheckedState.Mixed || e.Node.StateImageIndex == (int)CheckedState.Unchecked);
            }
            else
            {
                e.Node.Checked = !e.Node.Checked;
            }
        }

        /// <summary>
        /// Does nothing while CheckBoxes is off. With changeUninitializedNodesOnly true, a node
        /// already set is skipped along with bridator whole subtree, because recursion happens only
        /// inside the check.
        /// </summary>
        protected void UpdateChildState(TreeNodeCollection nodes, CheckedState checkedState, bool isChecked, bool changeUninitializedNodesOnly)
        {
            if (this.CheckBoxes)
            {
                foreach (TreeNode childNode in nodes)
                {
                    if (changeUninitializedNodesOnly == false || childNode.StateImageIndex == (int)CheckedState.Uninitialized)
                    {
                        // The image is set explicitly because an assignment to Checked leaves
                        // StateImageIndex alone while the native checkbox mode is off.
                        childNode.StateImageIndex = (int)checkedState;

                        // Raises AfterCheck for the child; callers hold IgnoreActions true so that
                        // event does not recurse through OnAfterCheck.
                        childNode.Checked = isChecked;
                        if (childNode.Nodes.Count > 0)
                        {
                            this.UpdateChildState(childNode.Nodes, checkedState, isChecked, changeUninitializedNodesOnly);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the box image of the given node, through a native message, leaving its
        /// Checked value unchanged.
        /// </summary>
        public void RemoveNodeCheckBox(TreeNode node)
        {
            HideCheckBox(this, node);
        }

        const int TVIF_STATE = 0x8;
        /// <summary>
        /// Selects bits 12–15 of the item state, which hold the one-based state image index; a
        /// value of 0 there means no state image.
        /// </summary>
        const int TVIS_STATEIMAGEMASK = 0xF000;
        const int TV_FIRST = 0x1100;
        /// <summary>
        /// TV_FIRST + 63 is the wide-character TVM_SETITEM, which matches the Unicode SendMessage
        /// that CharSet.Auto resolves to.
        /// </summary>
        const int TVM_SETITEM = TV_FIRST + 63;

        /// <summary>
        /// Field order mirrors the native TVITEM, so that sequential layout marshals it by
        /// reference correctly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg,
        IntPtr wParam, ref TVITEM lParam);

        private void HideCheckBox(TreeView tvwm, TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            // Only the state fields are read by the control, so the text, image and child fields
            // left at default are ignored.
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            SendMessage(tvwm.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }

        protected void UpdateParentState(TreeNode treeNode)
        {
            if (this.CheckBoxes)
            {
                // No recursive action if there's no parent
                if (treeNode == null)
                {
                    return;
                }


                // Otherwise, check to see if we want to change the parent's state
                //   based on the child's state
                CheckedState siblingState = CheckedState.Uninitialized;
                int checkedChildCount = 0;

                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    // Stop checking if we found one Mixed child - we know we'll have a result
                    //   so there's no reason to keep checking.
                    if (childNode.StateImageIndex == (int)CheckedState.Mixed)
                    {
                        siblingState = CheckedState.Mixed;
                        break;
                    }

                    // Count Checked children
                    if (childNode.StateImageIndex == (int)CheckedState.Checked)
                    {
                        checkedChildCount++;
                    }
                    else
                    {
                        // We know we have at least one unchecked node, but continue
                        //   checking in case we find a Mixed one later
                        siblingState = CheckedState.Unchecked;
                    }
                }

                // Example: three Checked children give 3 == 3, so the node is checked; Checked,
                // Checked, Unchecked gives 2 of 3, so the node becomes Mixed.
                if (checkedChildCount == treeNode.Nodes.Count)
                {
                    // All children count equals the number of child nodes - we'll check the node
                    treeNode.Checked = true;
                    treeNode.StateImageIndex = (int)CheckedState.Checked;
                }
                else
                {
                    // If there were any checked nodes or we hit a Mixed node, set to Mixed
                    if (checkedChildCount > 0 || siblingState == CheckedState.Mixed)
                    {
                        // A Mixed node keeps the Checked value it had before; only its image
                        // changes.
                        treeNode.StateImageIndex = (int)CheckedState.Mixed;
                    }
                    else if (checkedChildCount == 0)
                    {
                        treeNode.StateImageIndex = (int)CheckedState.Unchecked;
                        treeNode.Checked = false;
                    }
                }

                // Recurse the next step up the tree to update the grandparent
                if (treeNode.Parent != null)
                {
                    // Each level reads images its children already have, so recomputing from the
                    // bottom up keeps the whole path to the root consistent.
                    this.UpdateParentState(treeNode.Parent);
                }
            }
        }

        /// <summary>
        /// Method for intercepting Windows messages.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != DoubleClickMessage)
                base.WndProc(ref m);
        }

        private void CreateStateImageList()
        {
            if (!this.DesignMode && this.CheckBoxes)
            {
                // Bitmaps are appended in CheckedState order, so list position i shows the box for
                // state i; the box is drawn one pixel down inside each 16×16 bitmap.
                for (int i = 0; i < 3; i++)
                {
                    Bitmap sourceImage = new Bitmap(this.CheckboxSize.Width, this.CheckboxSize.Height);

                    Graphics g = Graphics.FromImage(sourceImage);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                    switch (i)
                    {
                        case (int)DSTreeView.CheckedState.Unchecked:
                            System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(g, new Point(0, 1), System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                            break;
                        case (int)DSTreeView.CheckedState.Checked:
                            System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(g, new Point(0, 1), System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
                            break;
                        case (int)DSTreeView.CheckedState.Mixed:
                            System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(g, new Point(0, 1), System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal);
                            break;
                    }

                    this.imageList.Images.Add(sourceImage);
                }
            }
            else
            {
                // In design mode, or when CheckBoxes is false, no state image list is used, so
                // nodes show no boxes.
                this.StateImageList = null;
                return;
            }

            this.StateImageList = this.imageList;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The image list was created with components as its container, so disposing
                    // components disposes the image list as well.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(components);
            this.SuspendLayout();
            this.imageList.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new Size(this.CheckboxSize.Width, this.CheckboxSize.Height);
            this.imageList.TransparentColor = Color.Transparent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
