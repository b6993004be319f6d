/*
 * A dockable document form for editing code in three editors: the Name Space tab, the snippet code
 * box and the members box. Any text change in them raises CodeChanged with all three texts
 * together. Typing '.' or '(' in the snippet box looks up the word at the caret in the hidden
 * treeCodeIntelli tree and shows either a member list or a parameter tooltip. The tree search
 * keeps its state in the nameSpaceNode, foundNode and currentPath fields, so every caller resets
 * all three before calling searchTree. The Reference tab keeps a DomAssemblyName in each row's
 * Tag, and AssemblyList is read back from those rows.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SelviBex.Editor;
using SelviBex.Intellisense;
using SelviBex.Services;
using SelviBex.Download.Factory;
using WST;

namespace SelviBex.Download.Editor.CodeEditor {

	/// <summary>
	/// Carries all three editor texts at once, so a subscriber always gets namespace, snippet and
	/// members together.
	/// </summary>
	public delegate void CodeChangedEventHandler(string nameSpace, string code, string func);

	public partial class CodeForm : ISelviBexDockContent {

		/// <summary>
		/// Raised by RaiseCodeChanged on any editor text change and after the code language is set.
		/// </summary>
		public event CodeChangedEventHandler CodeChanged;

		/// <summary>
		/// The intellisense helper is not created here but in CodeForm_Load, so the key handlers
		/// that use it depend on Load having run.
		/// </summary>
		public CodeForm() {
			InitializeComponent();
		}

        public string NameSpace
        {
            get
            {
                return this.txtCustomerNamespace.EditText;
            }
            set
            {
                this.txtCustomerNamespace.EditText = value;
            }
        }

        public string Code {
            get {
                return this.txtCustomerCode.EditText;
            }
            set {
                this.txtCustomerCode.EditText = value;
            }
        }

        public string Function
        {
            get
            {
                return this.txtFunction.EditText;
            }
            set
            {
                this.txtFunction.EditText = value;
            }
        }

        /// <summary>
        /// The setter stores the caller's own list, and the getter clears and refills that same
        /// object from the list view, so the getter needs the setter to have run first.
        /// </summary>
        List<string> mAssemblyList;
        public List<string> AssemblyList {
            get {
                this.mAssemblyList.Clear();
                foreach (ListViewItem item in this.lvReference.Items)
                {
                    this.mAssemblyList.Add((item.Tag as DomAssemblyName).FullName);
                }
                return this.mAssemblyList;
            }
            set
            {
                this.mAssemblyList = value;
                SetAssemblyList(value);
            }
        }

        /// <summary>
        /// Existing rows are not removed first, so setting the list twice merges both lists, with
        /// duplicates skipped by Add2List.
        /// </summary>
        void SetAssemblyList(List<string> lst)
        {
            foreach (string item in lst)
            {
                this.Add2List(item);
            }
        }

        /// <summary>
        /// A row whose FullName equals the input blanks asmN, which skips the add. Input is
        /// accepted either as a display name or as an existing file path; anything else returns
        /// without adding a row.
        /// </summary>
        void Add2List(string asm)
        {
            string asmN = asm;
            foreach (ListViewItem item in this.lvReference.Items)
            {
                if ((item.Tag as DomAssemblyName).FullName == asmN)
                    asmN = string.Empty;
            }
            if (asmN != string.Empty)
            {
                DomAssemblyName dan = null;
                // IndexOf must be greater than 0, so all three keys must appear and none may open
                // the string.
                if (asmN.IndexOf("Version=") > 0 && asmN.IndexOf("Culture=") > 0 && asmN.IndexOf("PublicKeyToken=") > 0)
                {
                    dan = new DomAssemblyName(asmN);
                }
                else if (File.Exists(asmN))
                {
                    // Built from the bare file name, an empty string and the full path, e.g. a
                    // path ending in "My.dll" gets the short name "My.dll".
                    dan = new DomAssemblyName(Path.GetFileName(asmN), "", asmN);
                }
                else
                    return;
                ListViewItem lvi = new ListViewItem(new string[] { dan.ShortName, dan.Version, dan.FullName});
                lvi.Tag = dan;
                this.lvReference.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Takes the same duplicate check on FullName as the string overload but does no format or
        /// file check.
        /// </summary>
        void Add2List(DomAssemblyName dan)
        {
            string asmN = dan.FullName;
            foreach (ListViewItem item in this.lvReference.Items)
            {
                if ((item.Tag as DomAssemblyName).FullName == asmN)
                    asmN = string.Empty;
            }
            if (asmN != string.Empty)
            {
                ListViewItem lvi = new ListViewItem(new string[] { dan.ShortName, dan.Version, dan.FullName });
                lvi.Tag = dan;
                this.lvReference.Items.Add(lvi);
            }
        }

		EnumLanguage mCodeLanguage = EnumLanguage.CSharp;

		/// <summary>
		/// Setting the language reconfigures all three editors at once through InitCodeLanguage.
		/// </summary>
		public EnumLanguage CodeLanguage {
			get {
				return this.mCodeLanguage;
			}
			set {
				this.mCodeLanguage = value;
                InitCodeLanguage();
			}
		}

		private void CodeForm_Load(object sender, EventArgs e) {
			intellisense = new Intelli(listBox1);
		}

		#region textarea proc

		/// <summary>
		/// Wired only to the snippet editor: '.' opens the member list, '(' opens the parameter
		/// tooltip, and any other key hides both.
		/// </summary>
		private void TextArea_KeyPress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == '.') {
				DisplayIntellisense();
			}
            else if (e.KeyChar == '(') {
                DisplayToolTip();
            }
            else {
                textBoxTooltip.Hide();
                this.intellisense.Hide();
            }
		}

        /// <summary>
        /// The tooltip appears only when the deepest matched node has a string Tag, which
        /// addMembers gives to methods as their parameter list.
        /// </summary>
        void DisplayToolTip() {
            string word = ISTextEditor.GetWordAt(txtCustomerCode);
            foundNode = false;
            nameSpaceNode = null;
            currentPath = "";
            searchTree(treeCodeIntelli.Nodes, word, true);
            if (nameSpaceNode != null && nameSpaceNode.Tag is string) {
                textBoxTooltip.Text = (string)nameSpaceNode.Tag;
                Point p = new Point(txtCustomerCode.CaretScreenPositionX, txtCustomerCode.CaretScreenPositionY + txtCustomerCode.Top);
                // Places the tooltip one text line plus 2 pixels below the caret and 10 pixels to
                // its left.
                p.Y += (int)Math.Ceiling(txtCustomerCode.Font.GetHeight()) + 2;
                p.X -= 10;
                textBoxTooltip.Location = p;
                // Width is guessed at 6 pixels per character, e.g. 60 characters gives 360, capped
                // to 300, and the height becomes 60 / 50 = 1 line of 15 pixels.
                textBoxTooltip.Width = textBoxTooltip.Text.Length * 6;
                textBoxTooltip.Size = new Size(textBoxTooltip.Text.Length * 6, textBoxTooltip.Height);
                if (textBoxTooltip.Width > 300) {
                    textBoxTooltip.Width = 300;
                    int lines = textBoxTooltip.Text.Length / 50;
                    textBoxTooltip.Height = lines * 15;
                }
                textBoxTooltip.Show();
            }
        }

		/// <summary>
		/// The member list is built from the children of the node whose FullPath equals the word at
		/// the caret.
		/// </summary>
		void DisplayIntellisense() {
			string word = ISTextEditor.GetWordAt(txtCustomerCode);
			FillIntellisense(word, treeCodeIntelli.Nodes);
			ShowIntellisense();
		}

		/// <summary>
		/// Shown 20 pixels below the caret and focused only if it has entries; otherwise focus goes
		/// back to the snippet editor.
		/// </summary>
		void ShowIntellisense() {
			if (intellisense.Count() > 0) {
				intellisense.Location = new Point(txtCustomerCode.CaretScreenPositionX, txtCustomerCode.CaretScreenPositionY + 20 + txtCustomerCode.Top);
				intellisense.Visible = true;
				listBox1.Focus();
			}
			else {
				intellisense.Visible = false;
				txtCustomerCode.Focus();
			}
		}

		private void TextArea_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {

		}

		/// <summary>
		/// F2 clears the keyword set, adds only "Page" and filters before showing, so the list
		/// offers that one root entry.
		/// </summary>
		private void TextArea_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == Keys.F2) {
				this.intellisense.ClearKeyWord();
				intellisense.AddKeyWord("Page", "", "", 1);
				this.intellisense.Filter(1);
				ShowIntellisense();
			}
		}

		#endregion

		#region Code Script
		/// <summary>
		/// Shared handler for all three editors, so any edit reports the full set of texts.
		/// </summary>
		private void txtCustomerCode_TextChanged(object sender, System.EventArgs e) {
			this.RaiseCodeChanged();
		}

		private void RaiseCodeChanged() {
            if (CodeChanged != null)
            {
                CodeChanged(this.NameSpace, this.Code, this.Function);
            }
		}
		#endregion

		#region intellisense
		Intelli intellisense;
		/// <summary>
		/// The return value of GetIntellisense decides whether the list stays visible after
		/// inserting the selection.
		/// </summary>
		private void listBoxIntellisense_DoubleClick(object sender, System.EventArgs e) {
			this.intellisense.Visible = ISTextEditor.GetIntellisense(ref txtCustomerCode, this.listBox1.SelectedText);
		}

		/// <summary>
		/// Return or Tab commits the selection like a double-click; Escape only hides the list.
		/// </summary>
		private void listBox1_KeyUp(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab) {
				this.intellisense.Visible = ISTextEditor.GetIntellisense(ref txtCustomerCode, this.listBox1.SelectedText);
			}
			if (e.KeyCode == Keys.Escape) {
				this.intellisense.Visible = false;
			}
		}
		#endregion

		#region intellisense tree

        
		/// <summary>
		/// Adds the Types that are loaded from the assembly to the tree
		/// </summary>
		private void ReadAssembly(string filename, TreeView tv) {
			// Maps each dotted namespace prefix to its tree node, so later types from the same
			// namespace attach to the same node; it lives only for this one assembly.
			Hashtable namespaces = new Hashtable();

			Assembly asm = Assembly.LoadFile(filename);
			foreach (Type type in asm.GetTypes()) {
				GetTypeTree(namespaces, type, tv);
			}
		}

		/// <summary>
		/// Namespaces already in the map are skipped; others go to the string overload.
		/// </summary>
		private void GetNameSpaceTree(Hashtable namespaces, Type type, TreeView tv) {
			if (type.Namespace != null) {
				if (namespaces.ContainsKey(type.Namespace)) {
					return;
				}
				GetNameSpaceTree(namespaces, type.Namespace, tv);
			}
		}

		/// <summary>
		/// Deepest node matched by the last searchTree call; shared by the tooltip and
		/// tree-building code.
		/// </summary>
		TreeNode nameSpaceNode = null;
		/// <summary>
		/// Only dotted names are handled. With no match in the tree, the whole chain is built from
		/// the root, e.g. "A.B.C" adds and maps A, A.B and A.B.C. With a match, only missing
		/// prefixes are added below the matched node.
		/// </summary>
		private void GetNameSpaceTree(Hashtable namespaces, string ns, TreeView tv) {
			if (ns.IndexOf(".") != -1) {
				nameSpaceNode = null;
				foundNode = false;
				currentPath = "";
				searchTree(tv.Nodes, ns, true);
				if (nameSpaceNode == null) {
					string[] names = ns.Split('.');
					TreeNode tn = tv.Nodes.Add(names[0]);
					string prefix = names[0];
					if (!namespaces.ContainsKey(prefix)) {
						namespaces.Add(prefix, tn);
					}
					for(int i = 1; i < names.Length; i++) {
						tn = tn.Nodes.Add(names[i]);
						prefix = prefix + "." + names[i];
						if (!namespaces.ContainsKey(prefix)) {
							namespaces.Add(prefix, tn);
						}
					}
				}
				else {
					string[] names = ns.Split('.');
					TreeNode tn = null;
					if (!namespaces.ContainsKey(ns)) {
						string prefix = names[0];
						for(int i = 1; i < names.Length; i++) {
							prefix = prefix + "." + names[i];
							if (!namespaces.ContainsKey(prefix)) {
								if (tn == null)
									tn = nameSpaceNode.Nodes.Add(names[i]);
								else
									tn = tn.Nodes.Add(names[i]);
								namespaces.Add(prefix, tn);
							}
						}
					}
					else {
						tn = (TreeNode)namespaces[ns];
					}
				}
			}
		}

		/// <summary>
		/// A type in an already mapped namespace becomes a child of that node with its members, and
		/// classes are tagged MemberTypes.Custom so the member list shows them with icon 1. A
		/// namespace without a dot gets a new root node named after it, which takes the type's
		/// members itself.
		/// </summary>
		private void GetTypeTree(Hashtable namespaces, Type type, TreeView tv) {
			if (type.Namespace != null) {
				if (namespaces.ContainsKey(type.Namespace)) {
					TreeNode tn = (TreeNode)namespaces[type.Namespace];
					tn = tn.Nodes.Add(type.Name);
					addMembers(tn, type);
					if (type.IsClass)
						tn.Tag = MemberTypes.Custom; // class;
				}
				else {
					TreeNode tn = null;
					if (type.Namespace.IndexOf(".") != -1) {
						nameSpaceNode = null;
						foundNode = false;
						currentPath = "";
						searchTree(tv.Nodes, type.Namespace, true);

						if (nameSpaceNode == null) {
							string[] names = type.Namespace.Split('.');
							TreeNode tn1 = tv.Nodes.Add(names[0]);
							string prefix = names[0];
							if (!namespaces.ContainsKey(prefix)) {
								namespaces.Add(prefix, tn1);
							}
							for(int i = 1; i < names.Length; i++) {
								tn1 = tn1.Nodes.Add(names[i]);
								prefix = prefix + "." + names[i];
								if (!namespaces.ContainsKey(prefix)) {
									namespaces.Add(prefix, tn1);
								}
							}
							tn = tn1.Nodes.Add(type.Name);
						}
						else {
							string[] names = type.Namespace.Split('.');
							TreeNode tn1 = null;
							if (!namespaces.ContainsKey(type.Namespace)) {
								// Only the last namespace segment is added under the matched node,
								// and it is mapped under the full namespace.
								tn1 = nameSpaceNode.Nodes.Add(names[names.Length - 1]);
								namespaces.Add(type.Namespace, tn1);
							}
							else {
								tn1 = (TreeNode)namespaces[type.Namespace];
							}
							if (tn1 != null) {
								tn = tn1.Nodes.Add(type.Name);
								if (type.IsClass)
									tn.Tag = MemberTypes.Custom; // class;
							}

						}
					}
					else
						tn = tv.Nodes.Add(type.Namespace);

					if (tn != null)
						addMembers(tn, type);
				}
			}
		}

		/// <summary>
		/// Non-method members are tagged with their MemberType, and each method gets its own node
		/// tagged with a parameter string such as "System.Int32 count, System.String name", so
		/// overloads appear as separate nodes of the same name.
		/// </summary>
		private void addMembers(TreeNode treeNode, Type type) {
			MemberInfo[] members = type.GetMembers();
			for(int j = 0; j < members.Length; j++) {
				if (members[j].ReflectedType.IsPublic && members[j].MemberType != MemberTypes.Method) {
					TreeNode tn = treeNode.Nodes.Add(members[j].Name);
					tn.Tag = members[j].MemberType;
				}
			}
			MethodInfo[] methods = type.GetMethods();
			for(int j = 0; j < methods.Length; j++) {
				TreeNode tn = treeNode.Nodes.Add(methods[j].Name);
				String methodparams = "";
				ParameterInfo[] parameters = methods[j].GetParameters();
				for(int k = 0; k < parameters.Length; k++) {
					methodparams += parameters[k].ParameterType.ToString() + @" " + parameters[k].Name + ", ";
				}
				// Trims the trailing ", "; a method with no parameters keeps an empty string,
				// which still counts as a string Tag.
				if (methodparams.Length > 2)
					methodparams = methodparams.Substring(0, methodparams.Length - 2);
				tn.Tag = methodparams;
			}
		}

		/// <summary>
		/// foundNode stops the recursion once set; currentPath holds the dotted path matched so
		/// far.
		/// </summary>
		bool foundNode = false;
        string currentPath = "";
		/// <summary>
		/// Consumes one segment per level and compares it to FullPath, which uses the tree's "."
		/// separator. For "System.IO", level one matches "System" and recurses with "IO". A dotless
		/// path on a fresh search becomes ".Word", which no FullPath equals, so nameSpaceNode stays
		/// null. With continueUntilFind false, the first non-matching sibling ends the search.
		/// </summary>
		private void searchTree(TreeNodeCollection treeNodes, string path, bool continueUntilFind) {
			if (foundNode)
				return;
			string param = "";
			int pos = path.IndexOf(".");
			if (pos != -1) {
				param = path.Substring(0, pos);
				if (currentPath != "") {
					currentPath = currentPath + "." + param;
				}
				else {
					currentPath = param;
				}
				path = path.Remove(0, pos + 1);
			}
			else {
				currentPath = currentPath + "." + path;
			}
			for(int i = 0; i < treeNodes.Count; i++) {
				if (treeNodes[i].FullPath == currentPath) {
					if (continueUntilFind) {
						nameSpaceNode = treeNodes[i];
					}
					nameSpaceNode = treeNodes[i];
					searchTree(treeNodes[i].Nodes, path, continueUntilFind);
				}
				else if (!continueUntilFind) {
					foundNode = true;
					return;
				}
			}
		}

		/// <summary>
		/// Depth-first search of every level for a node whose FullPath equals path; if nothing
		/// matches, the ref result is left unchanged.
		/// </summary>
		private void findNode(string path, TreeNodeCollection treeNodes, ref TreeNode findNodeResult) {
			for(int i = 0; i < treeNodes.Count; i++) {
				if (treeNodes[i].FullPath == path) {
					findNodeResult = treeNodes[i];
					return;
				}

				else if (treeNodes[i].Nodes.Count > 0) {
					findNode(path, treeNodes[i].Nodes, ref findNodeResult);
				}
			}
		}

		/// <summary>
		/// An empty word leaves the list empty, and ShowIntellisense then hides it.
		/// </summary>
		private void FillIntellisense(string word, TreeNodeCollection tnc) {
			this.intellisense.Clear();
			TreeNode tn = null;
			if (word != "") {
				tn = null;
				findNode(word, tnc, ref tn);
				if (tn != null && tn.Nodes.Count > 0) {
                    MemberItem[] lst = new MemberItem[tn.Nodes.Count];
                    for (int i = 0; i < tn.Nodes.Count; i++)
                    {
                        MemberItem item = new MemberItem();
                        item.DisplayText = tn.Nodes[i].Text;
                        item.Tag = tn.Nodes[i].Tag;
                        lst[i] = item;
                    }
                    for (int i = 0; i < lst.Length; i++)
                    {
                        // Icon index into imageList1: 0 for no Tag, 2 for other tags such as
                        // method parameter strings or fields, 1 for classes, 3 for properties and
                        // 4 for events.
                        int signId = 0;
                        if (lst[i].Tag != null)
                        {
                            signId = 2;
                            if (lst[i].Tag is MemberTypes)
                            {
                                switch ((MemberTypes)lst[i].Tag)
                                {
                                    case MemberTypes.Custom:
                                        signId = 1;
                                        break;
                                    case MemberTypes.Event:
                                        signId = 4;
                                        break;
                                    case MemberTypes.Property:
                                        signId = 3;
                                        break;

                                }
                            }
                        }
                        this.intellisense.AddWord(new GListBoxItem(lst[i].DisplayText, signId));
                    }
				}

			}
		}
		#endregion

		#region Init Language
		/// <summary>
		/// C# maps to "C#" and VB to "VBNET" for all three editors; any other value leaves the
		/// editors as they are but still raises CodeChanged.
		/// </summary>
		void InitCodeLanguage() {
			switch (this.CodeLanguage) {
				case EnumLanguage.CSharp:
					this.txtCustomerCode.InitEditorParams("C#");
                    this.txtCustomerNamespace.InitEditorParams("C#");
                    this.txtFunction.InitEditorParams("C#");
					break;
				case EnumLanguage.VB:
					this.txtCustomerCode.InitEditorParams("VBNET");
                    this.txtCustomerNamespace.InitEditorParams("VBNET");
                    this.txtFunction.InitEditorParams("VBNET");
					break;
			}
			this.RaiseCodeChanged();
		}

		#endregion

		#region extended features
		/// <summary>
		/// Flips each tree's visibility on its own, so they stay in step only if they start in the
		/// same state.
		/// </summary>
		private void tsmTree_Click(object sender, System.EventArgs e) {
			this.treeCodeIntelli.Visible = !this.treeCodeIntelli.Visible;
			this.treeNameSpace.Visible = !this.treeNameSpace.Visible;
		}

		/// <summary>
		/// Replaces the tree with a single "Page" root tagged as a class, filled from the page's
		/// runtime type, so typing "Page." lists its members.
		/// </summary>
		public void InitPageTree(Page p) {
            this.treeCodeIntelli.Nodes.Clear();
            TreeNode tn = this.treeCodeIntelli.Nodes.Add("Page");
            tn.Tag = MemberTypes.Custom;
            CodeEditor.SetPropertyNode(tn, p.GetType(), p, true);
            CodeEditor.InitMethod(tn, p.GetType(), true);
        }

        /// <summary>
        /// Any exception from Add2List is shown in a message box, and the dialog is disposed either
        /// way.
        /// </summary>
        private void tsmAddAssembly_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "(Component Files (*.dll;*.tlb;*.olb;*.ocx;*.exe;*.manifest)|*.dll;*.tlb;*.olb;*.ocx;*.exe;*.manifest";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.Add2List(dlg.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Add Assembly Failed:" + ex.ToString());
                }
            }
            dlg.Dispose();
        }

        /// <summary>
        /// The chosen name goes through the DomAssemblyName overload, so an already listed assembly
        /// is not added again.
        /// </summary>
        private void tsmAddReference_Click(object sender, EventArgs e)
        {
            frmAddGacReference frm = new frmAddGacReference();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.Add2List(frm.SelectedAsm);
            }
            frm.Dispose();
        }

        public void AddReference(DomAssemblyName dan)
        {
        }

        /// <summary>
        /// The list view has MultiSelect off, so at most one row is selected.
        /// </summary>
        private void tsmDeleteRef_Click(object sender, EventArgs e)
        {
            if (this.lvReference.SelectedItems.Count > 0)
            {
                this.lvReference.Items.Remove(this.lvReference.SelectedItems[0]);
            }
        }

        private void lvReference_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SelviBex.Services.Controls.ListViewSorter.SortListView(this.lvReference, e);
        }

        /// <summary>
        /// The menu is shared by the namespace editor and the list view, so Delete Reference shows
        /// only on the Reference tab and only with a row selected.
        /// </summary>
        private void cmsReference_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.tsmDeleteRef.Visible = (this.tabHeader.SelectedTab == this.tabReference) ? this.lvReference.SelectedItems.Count > 0 : false;
        }
		#endregion
	}
}
