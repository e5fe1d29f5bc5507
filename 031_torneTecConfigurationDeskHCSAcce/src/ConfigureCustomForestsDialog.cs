/*
 * Lets the user keep a set of named custom forests in a modal dialog, where each forest holds a
 * list of chosen property items and a Normal or Reconverge type. The caller fills the dialog
 * through AddCustomForestInformation and AllPropertyItems before showing it, and reads the result
 * back through GetForestNames, GetForestProperties and GetCustomForestType. OnLoad lists the names
 * and selects the first one. Each later selection change writes the item selector and radio
 * buttons back into the maps for the forest shown so far, then loads the newly selected forest
 * into those controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;

namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    /// <summary>
    /// Dialog to configure custom forests
    /// </summary>
    public class ConfigureCustomForestsDialog : Form
    {
        /// <summary>
        /// Forest name to the list of property items selected for that forest; the keys are the
        /// names the list box shows.
        /// </summary>
        private ExtendedDictionaryBiDir<string, IList<Object>> m_Forests;
        /// <summary>
        /// Forest name to its type, kept apart from m_Forests and filled only for names given a
        /// defined type or saved from the radio buttons.
        /// </summary>
        private ExtendedDictionary<string, CustomForestType> m_CustomForestType;
        /// <summary>
        /// Name of the forest whose data the selector and radio buttons show at the moment; an
        /// empty string means none, and every save step skips writing then.
        /// </summary>
        private string m_CurrentSelectedForest;
        /// <summary>
        /// Every property item that can be chosen; the items a forest does not select are offered
        /// as not selected.
        /// </summary>
        private List<object> m_AllItems;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private torneTec.Common.Foundation.GUIDataStructures.Controls.ItemSelectionUserCtrl m_itemSelectionUserCtrl;
        private System.Windows.Forms.ListBox m_liboForests;
        private System.Windows.Forms.Label m_labelForests;
        private System.Windows.Forms.Button m_butAddForest;
        private System.Windows.Forms.Button m_butRemoveForest;
        private System.Windows.Forms.Button m_butOk;
        private System.Windows.Forms.Button m_butCancel;
        private System.Windows.Forms.GroupBox m_grouForestType;
        private System.Windows.Forms.RadioButton m_radioReconverge;
        private System.Windows.Forms.RadioButton m_radioNormal;
        private System.Windows.Forms.Label m_labelDataModelType;

        /// <summary>
        /// Stores or replaces the property list for a name, but records the type only when it is a
        /// defined CustomForestType value, so an undefined value leaves any earlier type for that
        /// name in place.
        /// </summary>
        internal void AddCustomForestInformation(string name, IList<Object> properties, CustomForestType t)
        {
            m_Forests[name] = properties;
            try
            {
                if (Enum.IsDefined(typeof(CustomForestType), t))
                {
                    m_CustomForestType[name] = t;
                }
            }
            catch (ArgumentException e1)
            {
                throw e1;
            }
            catch (InvalidOperationException e2)
            {
                throw e2;
            }
        }
        internal IEnumerable<string> GetForestNames()
        {
            return m_Forests.Keys;
        }
        /// <summary>
        /// Unlike GetForestProperties, an unknown name raises ArgumentException here instead of
        /// returning null.
        /// </summary>
        internal CustomForestType GetCustomForestType(string name)
        {
            if (m_CustomForestType.ContainsKey(name))
                return m_CustomForestType[name];
            else
                throw new ArgumentException("Forest name not known");
        }
        /// <summary>
        /// Returns null for a null, empty or unknown name, so callers can pass any name without
        /// checking it first.
        /// </summary>
        internal IList<Object> GetForestProperties(string name)
        {
            if (name != null && name.Length > 0 &&  m_Forests.ContainsKey(name))
            {
                return m_Forests[name];
            }
            return null;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigureCustomForestsDialog(string type)
        {
            m_AllItems = new List<object>();
            m_Forests = new ExtendedDictionaryBiDir<string, IList<Object>>();
            m_CustomForestType = new ExtendedDictionary<string, CustomForestType>();
            m_CurrentSelectedForest = "";
            InitializeComponent();
            // The selector shows each item by its ToString text for both name and description,
            // shows no image, and shows an empty string for null.
            this.m_itemSelectionUserCtrl.ItemDisplayName = (o) => { return o == null ? "" : o.ToString(); };
            this.m_itemSelectionUserCtrl.ItemDescription = (o) => { return o == null ? "" : o.ToString(); };
            this.m_itemSelectionUserCtrl.ItemImage = (o) => { return null; };
            // The caller's type string only labels the dialog, for example "Signal" gives "Signal
            // forests".
            this.m_labelDataModelType.Text = type + " forests";
            AcceptButton = m_butOk;
            // Wired after InitializeComponent so that the list box exists when the handler is
            // attached.
            m_liboForests.SelectedIndexChanged += new System.EventHandler(this.ListBoxForestsSelectedIndexChanged);

            // GUI component identification & resource accessibility
            this.m_itemSelectionUserCtrl.Name = "dsItemSelectionUserCtrl";
            // Each control's accessible name copies its Name, so the two stay equal when a Name
            // here is changed.
            this.m_itemSelectionUserCtrl.AccessibleName = this.m_itemSelectionUserCtrl.Name;
            this.m_itemSelectionUserCtrl.AccessibleDescription = "Control to configure the custom forests";
            this.m_liboForests.Name = "dsForests";
            this.m_liboForests.AccessibleName = this.m_liboForests.Name;
            this.m_liboForests.AccessibleDescription = "Listbox for all available forests";
            this.m_labelForests.Name = "dsLabelForests";
            this.m_labelForests.AccessibleName = this.m_labelForests.Name;
            this.m_labelForests.AccessibleDescription = "Label for Forest listbox";
            this.m_butAddForest.Name = "dsAddForest";
            this.m_butAddForest.AccessibleName = this.m_butAddForest.Name;
            this.m_butAddForest.AccessibleDescription = "Button to add new forest";
            this.m_butRemoveForest.Name = "dsRemoveForest";
            this.m_butRemoveForest.AccessibleName = this.m_butRemoveForest.Name;
            this.m_butRemoveForest.AccessibleDescription = "Button to remove forest";
            this.m_butOk.Name = "dsOk";
            this.m_butOk.AccessibleName = this.m_butOk.Name;
            this.m_butOk.AccessibleDescription = "Button to close dialog";
            this.m_butCancel.Name = "dsCancel";
            this.m_butCancel.AccessibleName = this.m_butCancel.Name;
            this.m_butCancel.AccessibleDescription = "Button to cancel dialog";
            this.m_grouForestType.Name = "dsGroupForests";
            this.m_grouForestType.AccessibleName = this.m_grouForestType.Name;
            this.m_grouForestType.AccessibleDescription = "Groupbox for forest types";
            this.m_radioReconverge.Name = "dsRadioReconverge";
            this.m_radioReconverge.AccessibleName = this.m_radioReconverge.Name;
            this.m_radioReconverge.AccessibleDescription = "Radiobutton for reconverge type";
            this.m_radioNormal.Name = "dsRadioNormal";
            this.m_radioNormal.AccessibleName = this.m_radioNormal.Name;
            this.m_radioNormal.AccessibleDescription = "Radiobutton for normal type";
            this.m_labelDataModelType.Name = "dsLabelDataModelType";
            this.m_labelDataModelType.AccessibleName = this.m_labelDataModelType.Name;
            this.m_labelDataModelType.AccessibleDescription = "label for data model";
        }

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Fills the list before base.OnLoad raises Load, so Load handlers already see every
            // name passed through AddCustomForestInformation.
            foreach(string forestname in m_Forests.Keys)
            {
                this.m_liboForests.Items.Add(forestname);
            }
            base.OnLoad (e);
            // Selecting index 0 raises SelectedIndexChanged, which loads the first forest's items
            // and type into the controls; an empty list leaves nothing selected.
            if (m_liboForests.Items.Count > 0)
            {
                m_liboForests.SelectedIndex = 0;
            }
            // AccessibilityProvider
            if (this.Modal)
                AccessibilityNotifyClients(AccessibleEvents.SystemDialogStart, 0, -1);
        }

        /// <summary>
        /// Raises the Closing event.
        /// </summary>
        /// <param name="e">A CancelEventArgs that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // AccessibilityProvider
            if (this.Modal && (!e.Cancel))
                AccessibilityNotifyClients(AccessibleEvents.SystemDialogEnd, 0, -1);

            // The end notification is sent only when no earlier handler has cancelled the close,
            // and before base.OnClosing runs.
            base.OnClosing (e);
        }

        internal System.Collections.IEnumerable AllPropertyItems 
        {
            get { return m_AllItems; }
            // The setter casts, so a value that is not a List<object> throws InvalidCastException
            // here.
            set { m_AllItems = (List<object>) value; }
        }
        /// <summary>
        /// Gives the caller the item selector so it can work with it directly.
        /// </summary>
        internal torneTec.Common.Foundation.GUIDataStructures.Controls.ItemSelectionUserCtrl PropertySelectionCtrl 
        {
            get { return m_itemSelectionUserCtrl; }
        }
        private void ListBoxForestsSelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous forest must be saved before m_CurrentSelectedForest changes, because
            // SetCurrentForestData writes to whatever name that field holds at call time.
            if( (this.m_liboForests.Items.Count > 0) && (this.m_liboForests.SelectedIndex >= 0))
            {
                m_butRemoveForest.Enabled = true;
                // Selected index has changed
                string selectedForest = (string) this.m_liboForests.Items[m_liboForests.SelectedIndex];

                // Save Data from first listbox
                SetCurrentForestData();

                // Clear listbox2 and copy new items
                this.m_itemSelectionUserCtrl.GetNotSelectedItemsEnumerable();

                // Rebuilds the selector in two steps: the forest's stored items go in as selected,
                // then every other item from m_AllItems goes in as not selected, so each item in
                // m_AllItems appears once.
                IList<Object> data = m_Forests[selectedForest];
                m_itemSelectionUserCtrl.RemoveAllItems();
                m_itemSelectionUserCtrl.AddItemRangeSelectedItems(data);
                foreach (Object o in m_AllItems)
                {
                    if(!data.Contains(o))
                        m_itemSelectionUserCtrl.AddItem(o, false);
                }
                // The name is set only after the controls are filled, then UpdateForestType(false)
                // sets the radio buttons from the stored type of this forest.
                this.m_CurrentSelectedForest = selectedForest;
                UpdateForestType(false);
            }
            else
            {
                // With no selection there is nothing to remove, and clearing the name stops later
                // saves from writing to a forest that is no longer shown.
                m_butRemoveForest.Enabled = false;
                this.m_CurrentSelectedForest = "";
            }
        }

        /// <summary>
        /// The Ok button's DialogResult closes the dialog; this handler first saves the forest on
        /// display, since edits are otherwise written only when the selection changes.
        /// </summary>
        private void OkButtonClicked(object sender, EventArgs e)
        {
            SetCurrentForestData();
        }
        /// <summary>
        /// Closing with Cancel comes from the button's DialogResult alone; this handler adds
        /// nothing.
        /// </summary>
        private void CancelButtonClicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the forest shown now before the name prompt, then adds the new name at the end of
        /// the list.
        /// </summary>
        private void AddForestButtonClicked(object sender, EventArgs e)
        {
            SetCurrentForestData();
            string newForestName = ShowGetNameDialog();
            if(newForestName != null)
            {
                // Items.Add returns the index of the new entry, which is used below to select it.
                int newForestPosition = m_liboForests.Items.Add(newForestName);
                List<Object> newProperties = new List<object>();
                // A new forest starts with every available item selected, copied into a fresh list
                // so that it does not share m_AllItems.
                foreach (Object o in this.m_AllItems)
                {
                    newProperties.Add(o);           
                }
                // Stored before the selection is set, because the SelectedIndexChanged raised by
                // the next line reads m_Forests[newForestName].
                m_Forests[newForestName] = newProperties;
                m_liboForests.SelectedIndex = newForestPosition;
            }
        }
        /// <summary>
        /// Removes the selected forest and moves the selection to the entry above it, or to the new
        /// first entry when the first one was removed.
        /// </summary>
        private void RemoveForestButtonClicked(object sender, EventArgs e)
        {
            this.m_liboForests.SuspendLayout();
            this.m_itemSelectionUserCtrl.SuspendLayout();

            string RemoveForest = (string) m_liboForests.SelectedItem;
            int SelectedForest = m_liboForests.SelectedIndex;
            if(RemoveForest != null)
            {
                // The list item is removed before the map entry, and the current name is cleared
                // before the new selection is made, so the handler raised by that selection has no
                // forest to save and cannot write the removed one back.
                m_liboForests.Items.Remove(RemoveForest);
                m_Forests.Remove(RemoveForest);
                m_CurrentSelectedForest = "";
                m_itemSelectionUserCtrl.RemoveAllItems();
                // For example, removing index 2 selects index 1; removing index 0 from three
                // entries gives -1 here, so index 0 is selected, which holds the former second
                // entry.
                SelectedForest -= 1;
                if(SelectedForest >= 0)
                {
                    m_liboForests.SelectedIndex = SelectedForest;
                }
                else
                {
                    if(m_liboForests.Items.Count > 0)
                    {
                        m_liboForests.SelectedIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a small modal name prompt and returns the entered name, or null when it is
        /// cancelled.
        /// </summary>
        private string ShowGetNameDialog()
        {
            string forestName = null;
            // Configure custom forest
            Form frm = new Form();
            frm.Owner = this;
            frm.Size = new System.Drawing.Size(215, 108);
            frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            frm.MinimizeBox = false;
            frm.MaximizeBox = false;
            frm.ControlBox = false;
            frm.Text = "Set Name for Custom forest";

            ToolTip toolTipFrm = new ToolTip();
            toolTipFrm.SetToolTip(frm, "Set the name for the custom forest");
            ErrorProvider errorProviderFrm = new ErrorProvider(frm);

            Label label = new Label();
            label.Text = "Name: ";
            label.Parent = frm;
            label.Size = new System.Drawing.Size(100, 25);
            label.Location = new System.Drawing.Point(5, 5);

            TextBox textForestName = new TextBox();
            textForestName.Size = new System.Drawing.Size(190, 25);
            textForestName.Parent = frm;
            textForestName.Location = new System.Drawing.Point(5, 30);

            Button btnOk = new Button();
            btnOk.Parent = frm;
            btnOk.Text = "Ok";
            btnOk.Size = new System.Drawing.Size(70, 23);
            btnOk.Location = new System.Drawing.Point(25, 60);

            Button btnCancel = new Button();
            btnCancel.Parent = frm;
            btnCancel.Text = "Cancel";
            btnCancel.Size = btnOk.Size;
            System.Drawing.Point pos = btnOk.Location;
            // Places Cancel 10 pixels right of Ok at the same height, so it starts at x = 25 + 70
            // + 10 = 105.
            pos.X += btnOk.Size.Width + 10;
            btnCancel.Location = pos;

            // Enter triggers the Ok handler and Escape triggers Cancel, which closes the prompt
            // while forestName is still null; the Ok button has no DialogResult, so only its
            // handler can close the prompt with a name.
            frm.AcceptButton = btnOk;
            frm.CancelButton = btnCancel;

            // Validation failures show an error-provider message and return without closing, so
            // the user stays in the prompt until the name is valid or they cancel.
            btnOk.Click += new EventHandler((object sender1, EventArgs e1) =>
            {
                // Names shorter than 4 characters are rejected, for example "abc".
                if (textForestName.Text.Length < 4)
                {
                    errorProviderFrm.SetError(textForestName, "Minimum 4 letters");
                    return;
                }
                // A name already in m_Forests is rejected, so two forests never share a key.
                if (m_Forests.ContainsKey(textForestName.Text))
                {
                    errorProviderFrm.SetError(textForestName, "Name already exists, please enter a new one");
                    return;
                }
                forestName = textForestName.Text;
                frm.Close();
            });

            frm.StartPosition = FormStartPosition.CenterParent;
            // Blocks until the prompt closes; the Ok handler fills the captured forestName first.
            frm.ShowDialog();

            return forestName;
        }

        /// <summary>
        /// Moves the type in one direction for the current forest: true writes the radio buttons
        /// into m_CustomForestType, false sets them from it, and nothing happens when no forest is
        /// current.
        /// </summary>
        private void UpdateForestType(bool updateData)
        {
            if(m_CurrentSelectedForest.Length > 0)
            {
                if(updateData)
                {
                    // Any state other than Normal checked, including neither button checked, is
                    // saved as Reconverge.
                    CustomForestType t = (this.m_radioNormal.Checked ? CustomForestType.Normal : CustomForestType.Reconverge);
                    m_CustomForestType[m_CurrentSelectedForest] = t;
                }
                else
                {
                    // Any stored value other than Normal is shown as Reconverge.
                    CustomForestType t = m_CustomForestType[m_CurrentSelectedForest];
                    if (t == CustomForestType.Normal)
                    {
                        this.m_radioNormal.Checked = true;
                    }
                    else
                    {
                        this.m_radioReconverge.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the controls back into the maps for the forest shown at this moment: the selected
        /// items into m_Forests, then the radio buttons into m_CustomForestType.
        /// </summary>
        private void SetCurrentForestData()
        {
            IEnumerable<Object> SelectedItemsEnumerable = m_itemSelectionUserCtrl.GetSelectedItemsEnumerable();
            if(this.m_CurrentSelectedForest.Length > 0)
            {
                // The cast throws InvalidCastException if the selector's enumerable is not an
                // IList<Object>.
                m_Forests[m_CurrentSelectedForest] = (IList<Object>)SelectedItemsEnumerable;
            }
            // Runs even when no forest is current; UpdateForestType then does nothing.
            this.UpdateForestType(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when the method is called from Dispose() and not from a
            // finalizer, and only if it was ever created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_itemSelectionUserCtrl = new torneTec.Common.Foundation.GUIDataStructures.Controls.ItemSelectionUserCtrl();
            this.m_liboForests = new System.Windows.Forms.ListBox();
            this.m_labelForests = new System.Windows.Forms.Label();
            this.m_butAddForest = new System.Windows.Forms.Button();
            this.m_butRemoveForest = new System.Windows.Forms.Button();
            this.m_butOk = new System.Windows.Forms.Button();
            this.m_butCancel = new System.Windows.Forms.Button();
            this.m_grouForestType = new System.Windows.Forms.GroupBox();
            this.m_radioReconverge = new System.Windows.Forms.RadioButton();
            this.m_radioNormal = new System.Windows.Forms.RadioButton();
            this.m_labelDataModelType = new System.Windows.Forms.Label();
            this.m_grouForestType.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_itemSelectionUserCtrl
            // 
            this.m_itemSelectionUserCtrl.AllItemsLabel = "Available properties";
            this.m_itemSelectionUserCtrl.AutoSize = true;
            this.m_itemSelectionUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_itemSelectionUserCtrl.Location = new System.Drawing.Point(170, 12);
            this.m_itemSelectionUserCtrl.Name = "m_itemSelectionUserCtrl";
            this.m_itemSelectionUserCtrl.SelectedItemsLabel = "Selected properties";
            this.m_itemSelectionUserCtrl.Size = new System.Drawing.Size(377, 303);
            this.m_itemSelectionUserCtrl.TabIndex = 1;
            // 
            // m_liboForests
            // 
            this.m_liboForests.FormattingEnabled = true;
            this.m_liboForests.Location = new System.Drawing.Point(15, 65);
            this.m_liboForests.Name = "m_liboForests";
            this.m_liboForests.Size = new System.Drawing.Size(124, 238);
            this.m_liboForests.TabIndex = 0;
            // 
            // m_labelForests
            // 
            this.m_labelForests.AutoSize = true;
            this.m_labelForests.Location = new System.Drawing.Point(12, 46);
            this.m_labelForests.Name = "m_labelForests";
            this.m_labelForests.Size = new System.Drawing.Size(70, 13);
            this.m_labelForests.TabIndex = 2;
            this.m_labelForests.Text = "Forest names";
            // 
            // m_butAddForest
            // 
            this.m_butAddForest.Location = new System.Drawing.Point(15, 329);
            this.m_butAddForest.Name = "m_butAddForest";
            this.m_butAddForest.Size = new System.Drawing.Size(124, 23);
            this.m_butAddForest.TabIndex = 3;
            this.m_butAddForest.Text = "Add";
            this.m_butAddForest.UseVisualStyleBackColor = true;
            this.m_butAddForest.Click += new System.EventHandler(this.AddForestButtonClicked);
            // 
            // m_butRemoveForest
            // 
            this.m_butRemoveForest.Location = new System.Drawing.Point(15, 358);
            this.m_butRemoveForest.Name = "m_butRemoveForest";
            this.m_butRemoveForest.Size = new System.Drawing.Size(124, 23);
            this.m_butRemoveForest.TabIndex = 4;
            this.m_butRemoveForest.Text = "Remove";
            this.m_butRemoveForest.UseVisualStyleBackColor = true;
            this.m_butRemoveForest.Click += new System.EventHandler(this.RemoveForestButtonClicked);
            // 
            // m_butOk
            // 
            this.m_butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_butOk.Location = new System.Drawing.Point(383, 358);
            this.m_butOk.Name = "m_butOk";
            this.m_butOk.Size = new System.Drawing.Size(75, 23);
            this.m_butOk.TabIndex = 5;
            this.m_butOk.Text = "Ok";
            this.m_butOk.UseVisualStyleBackColor = true;
            this.m_butOk.Click += new System.EventHandler(this.OkButtonClicked);
            // 
            // m_butCancel
            // 
            this.m_butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_butCancel.Location = new System.Drawing.Point(464, 358);
            this.m_butCancel.Name = "m_butCancel";
            this.m_butCancel.Size = new System.Drawing.Size(75, 23);
            this.m_butCancel.TabIndex = 6;
            this.m_butCancel.Text = "Cancel";
            this.m_butCancel.UseVisualStyleBackColor = true;
            this.m_butCancel.Click += new System.EventHandler(this.CancelButtonClicked);
            // 
            // m_grouForestType
            // 
            this.m_grouForestType.Controls.Add(this.m_radioReconverge);
            this.m_grouForestType.Controls.Add(this.m_radioNormal);
            this.m_grouForestType.Location = new System.Drawing.Point(170, 318);
            this.m_grouForestType.Name = "m_grouForestType";
            this.m_grouForestType.Size = new System.Drawing.Size(126, 67);
            this.m_grouForestType.TabIndex = 2;
            this.m_grouForestType.TabStop = false;
            this.m_grouForestType.Text = "Forest type";
            // 
            // m_radioReconverge
            // 
            this.m_radioReconverge.AutoSize = true;
            this.m_radioReconverge.Location = new System.Drawing.Point(6, 42);
            this.m_radioReconverge.Name = "m_radioReconverge";
            this.m_radioReconverge.Size = new System.Drawing.Size(84, 17);
            this.m_radioReconverge.TabIndex = 1;
            this.m_radioReconverge.TabStop = true;
            this.m_radioReconverge.Text = "Reconverge";
            this.m_radioReconverge.UseVisualStyleBackColor = true;
            // 
            // m_radioNormal
            // 
            this.m_radioNormal.AutoSize = true;
            this.m_radioNormal.Location = new System.Drawing.Point(6, 19);
            this.m_radioNormal.Name = "m_radioNormal";
            this.m_radioNormal.Size = new System.Drawing.Size(58, 17);
            this.m_radioNormal.TabIndex = 0;
            this.m_radioNormal.TabStop = true;
            this.m_radioNormal.Text = "Normal";
            this.m_radioNormal.UseVisualStyleBackColor = true;
            // 
            // m_labelDataModelType
            // 
            this.m_labelDataModelType.AutoSize = true;
            this.m_labelDataModelType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelDataModelType.Location = new System.Drawing.Point(12, 18);
            this.m_labelDataModelType.Name = "m_labelDataModelType";
            this.m_labelDataModelType.Size = new System.Drawing.Size(110, 16);
            this.m_labelDataModelType.TabIndex = 7;
            this.m_labelDataModelType.Text = "Custom forests";
            // 
            // ConfigureCustomForestsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 397);
            this.Controls.Add(this.m_labelDataModelType);
            this.Controls.Add(this.m_grouForestType);
            this.Controls.Add(this.m_butCancel);
            this.Controls.Add(this.m_butOk);
            this.Controls.Add(this.m_butRemoveForest);
            this.Controls.Add(this.m_butAddForest);
            this.Controls.Add(this.m_labelForests);
            this.Controls.Add(this.m_liboForests);
            this.Controls.Add(this.m_itemSelectionUserCtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ConfigureCustomForestsDialog";
            this.Text = "Manage custom forests";
            this.m_grouForestType.ResumeLayout(false);
            this.m_grouForestType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
