/*
 * Main window of an NPC drop-table editor. The constructor loads NPC, item and price definitions
 * and the saved drops, then fills the sidebar with one control per NPC. Choosing an NPC goes
 * through loadNpc, which sets the static selectedNpc and data. The drop list, save,
 * add/remove-NPC, import and emulator handlers all act on that shared table. Edits are written
 * through NpcDropSystem by saveNpc, by the import and by closing the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;
using DropEditor.com;
using DropEditor.ui;

namespace DropEditor {

    public partial class MainWindow : Window {

        /// <summary>
        /// Only the constructor, closing and the rare-table button use this field; the other
        /// methods call NpcDropSystem.get() directly.
        /// </summary>
        private NpcDropSystem dropSystem = NpcDropSystem.get();

        private ui.ItemList list;
        /// <summary>
        /// Static so other windows can read the selection; it starts at 0 until loadNpc sets it.
        /// </summary>
        public static int selectedNpc = 0;
        /// <summary>
        /// Stays null until loadNpc finds a table or initializeDropTable creates one, and the
        /// button handlers that use it don't check for null.
        /// </summary>
        public static NpcDropData data;
        public static AddItem addItem;
        private RareDropTableWindow dropTable;

        /// <summary>
        /// Built once in the constructor with one control per non-null definition; fullNpcList
        /// refills the sidebar from it.
        /// </summary>
        private List<NpcControl> fullList = new List<NpcControl>();

        private void fullNpcList() {
            stkNpcs.Children.Clear();

            foreach (NpcControl c in fullList)
             stkNpcs.Children.Add(c);
        }

        /// <summary>
        /// Holds at most four tabs, and each page's index is the tab count at the time it is added
        /// (0 to 3). Only the first page added is selected, and its NPC is loaded; later ones start
        /// unselected.
        /// </summary>
        public void addNpcToBar(NpcDefinitions def) {
            if (stkTabs.Children.Count >= 4)
                return;

            NpcPage page = new NpcPage(stkTabs.Children.Count, def, this);
            page.unselect();
            if (stkTabs.Children.Count == 0) {
                page.select();
                loadNpc(def.id);
            }
            stkTabs.Children.Add(page);
        }

        private DropEditorSytelor.ui.LoadingScreen loading = new DropEditorSytelor.ui.LoadingScreen();

        /// <summary>
        /// The loading screen stays open until grdSelectedNpc_Loaded closes it. The definitions and
        /// prices load before the drops and the rare drop table.
        /// </summary>
        public MainWindow() {
            loading.Show();
            InitializeComponent();
            NpcDefinitions.load();
            ItemDefinition.load();
            DropEditorSytelor.com.PriceDefinition.load();
            dropSystem.loadDrops();
            dropSystem.loadRareDropTable();

            // The search results stay hidden until a non-empty search is run with Return.
            scrollSearch.Visibility = Visibility.Hidden;

            foreach (NpcDefinitions def in NpcDefinitions.getDefs()) {
                if (def == null)
                    continue;
                fullList.Add(new NpcControl(def, this));
            }
            fullNpcList();
            // Counts the sidebar after filling, so null definitions are not counted.
            lblAmountLoaded.Text = "Loaded " + stkNpcs.Children.Count + " NPC's";
        }

        /// <summary>
        /// Closes the add-item and item-list windows, then saves both the drops and the rare drop
        /// table, so edits are kept on exit.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (addItem != null)
                addItem.Close();
            if (list != null)
                list.Close();
            dropSystem.saveDrops();
            dropSystem.saveRareDrops();
        }

        private void txtSearchNpcs_TextChanged(object sender, TextChangedEventArgs e) {

        }

        /// <summary>
        /// Creates a table used only by selectedNpc: tier chances 100/20/5/1, no rare-table access,
        /// rare chance 0 and no drops. It adds the table to the system's list and makes it the
        /// current data. It doesn't update the screen; btnCreateNewDrop_Click calls loadNpc
        /// afterwards.
        /// </summary>
        public void initializeDropTable() {
            List<int> npcList = new List<int>();
            npcList.Add(selectedNpc);
            Dictionary<DropType, float> dropChances = new Dictionary<DropType, float>();
            dropChances.Add(DropType.COMMON, 100.0F);
            dropChances.Add(DropType.UNCOMMON, 20.0F);
            dropChances.Add(DropType.RARE, 5.0F);
            dropChances.Add(DropType.VERY_RARE, 1.0F);
            data = new NpcDropData(npcList, false, 0.0F, dropChances, new List<com.impl.NpcDrop>());
            NpcDropSystem.get().getNpcDropData().Add(data);
        }

        /// <summary>
        /// Builds "1, 2, 67, " from the NPC list, then cuts the last two characters to show "1, 2,
        /// 67".
        /// </summary>
        public void updateUseList() {
            String npcs = "";
            foreach (int npc in data.getNpcList())
                npcs += npc + ", ";

            lblNpcsUsing.Text = npcs.Substring(0, npcs.Length - 2);
        }

        /// <summary>
        /// A null lookup shows the create-table panel instead of the editor. A table saved without
        /// tier chances gets the same defaults as initializeDropTable.
        /// </summary>
        public void loadNpc(int npcId) {
            data = NpcDropSystem.get().getDataFor(npcId);
            selectedNpc = npcId;

            if (data == null) {
                grdNewNpc.Visibility = Visibility.Visible;
                grdSelectedNpc.Visibility = Visibility.Hidden;
            } else {
                if (data.dropChances == null) {
                    data.dropChances = new Dictionary<DropType, float>() {
                        {DropType.COMMON, 100F },
                        {DropType.UNCOMMON,20F },
                        {DropType.RARE,    5F  },
                        {DropType.VERY_RARE,1F }
                    };
                }
                txtCommonChances.Text    = "" + data.dropChances[DropType.COMMON];
                txtUncommonChances.Text  = "" + data.dropChances[DropType.UNCOMMON];
                txtRareChances.Text      = "" + data.dropChances[DropType.RARE];
                txtVeryRareChances.Text = "" + data.dropChances[DropType.VERY_RARE];
                grdSelectedNpc.Visibility = Visibility.Visible;
                grdNewNpc.Visibility = Visibility.Hidden;
                updateUseList();

                // The box's Checked/Unchecked handlers save, so this table's rare chance is shown
                // before the box changes.
                txtRareChance.Text = "" + data.rareDropTableChance;
                chbRareDropTable.IsChecked = data.rareDropTableAccess;

                // Rows are rebuilt from every drop, whatever the filter box currently shows.
                stkDrops.Children.Clear();
                foreach(com.impl.NpcDrop drop in data.getDrops()) {
                    stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }

                txtCommonChances.Text    = ""+data.dropChances[DropType.COMMON];
                txtUncommonChances.Text  = ""+data.dropChances[DropType.UNCOMMON];
                txtRareChances.Text      = ""+data.dropChances[DropType.RARE];
                txtVeryRareChances.Text = "" + data.dropChances[DropType.VERY_RARE];
            }
        }

        /// <summary>
        /// Does nothing until the drop panel exists and an NPC table is loaded, so a filter change
        /// at either point is harmless.
        /// </summary>
        public void updateDropList() {
            if (stkDrops == null) return;
            if (data == null) return;
            stkDrops.Children.Clear();

            // Filter index maps to drop type: 0 all, 1 ALWYAYS, 2 COMMON, 3 UNCOMMON, 4 RARE, 5
            // VERY_RARE, 6 SPECIAL. The ifs aren't chained, but only one index can match.
            if (cmbFilter.SelectedIndex == 0) {
                
                foreach (com.impl.NpcDrop drop in data.getDrops()) {
                    stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }
            } if (cmbFilter.SelectedIndex == 1) {
                foreach (com.impl.NpcDrop drop in data.getDrops()) {
                    if (drop.dropType == DropType.ALWYAYS)
                        stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }
            } if (cmbFilter.SelectedIndex == 2) {
                foreach (com.impl.NpcDrop drop in data.getDrops()) {
                    if (drop.dropType == DropType.COMMON)
                        stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }
            } if (cmbFilter.SelectedIndex == 3) {
                foreach (com.impl.NpcDrop drop in data.getDrops()) {
                    if (drop.dropType == DropType.UNCOMMON)
                        stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }
            } if (cmbFilter.SelectedIndex == 4) {
                foreach (com.impl.NpcDrop drop in data.getDrops()) {
                    if (drop.dropType == DropType.RARE)
                        stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }
            } if (cmbFilter.SelectedIndex == 5) {
                foreach (com.impl.NpcDrop drop in data.getDrops()) {
                    if (drop.dropType == DropType.VERY_RARE)
                        stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }
            } if (cmbFilter.SelectedIndex == 6) {
                foreach (com.impl.NpcDrop drop in data.getDrops()) {
                    if (drop.dropType == DropType.SPECIAL)
                        stkDrops.Children.Add(new InterfaceDrop(drop, this));
                }
            }
        }

        private void cmbFilter_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            updateDropList();
        }

        private void btnUpdateEverything_Click(object sender, RoutedEventArgs e) {
            saveNpc();
        }

        /// <summary>
        /// All four tier boxes are checked before any value is written, so a bad box leaves the
        /// table unchanged. Drops are saved even when no table is loaded.
        /// </summary>
        public void saveNpc() {
            if (data != null) {
                // Tier chances that don't parse are refused with a message, and nothing changes.
                if (!float.TryParse(txtCommonChances.Text, out _) || !float.TryParse(txtUncommonChances.Text, out _)
                    || !float.TryParse(txtRareChances.Text, out _) || !float.TryParse(txtVeryRareChances.Text, out _)) {
                    MessageBox.Show("The chances must be numbers");
                    return;
                }
                // The tier dictionary is replaced as a whole; float.Parse uses the current
                // culture, so "12.5" reads as 12.5 only where '.' is the decimal separator.
                data.dropChances = new Dictionary<DropType, float>() {
                    {DropType.COMMON, float.Parse(txtCommonChances.Text) },
                    {DropType.UNCOMMON, float.Parse(txtUncommonChances.Text) },
                    {DropType.RARE,  float.Parse(txtRareChances.Text) },
                    {DropType.VERY_RARE, float.Parse(txtVeryRareChances.Text) }
                };
                // A rare-table chance that doesn't parse keeps the previous value.
                try {
                    data.rareDropTableChance = float.Parse(txtRareChance.Text);
                } catch {
                }
                // An unset checkbox (null) counts as no access.
                data.rareDropTableAccess = chbRareDropTable.IsChecked == true;
            }

            NpcDropSystem.get().saveDrops();
        }

        private void btnAddDrop_Click(object sender, RoutedEventArgs e) {
            // Kept in the static field so that closing the main window also closes this window.
            addItem = new AddItem(this, data);
            addItem.Show();
        }

        private void txtSearchNpcs_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e) {
        }

        /// <summary>
        /// Searches only when Return is pressed; empty text brings back the full NPC list.
        /// </summary>
        private void txtSearchNpcs_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == System.Windows.Input.Key.Return) {
                if (txtSearchNpcs == null) return;
                if (txtSearchNpcs.Text.Length == 0) {
                    stkSearch.Visibility = Visibility.Hidden;
                    scrollSearch.Visibility = Visibility.Hidden;
                    stkNpcs.Visibility = Visibility.Visible;
                }
                else {
                    stkSearch.Visibility = Visibility.Visible;
                    stkNpcs.Visibility = Visibility.Hidden;
                    scrollSearch.Visibility = Visibility.Visible;
                    stkSearch.Children.Clear();

                    try {
                        // Text that parses as a whole number matches ids exactly, so "12" finds 12
                        // but not 112. Text that fails to parse throws, and the catch falls back
                        // to a case-insensitive name search, so "gob" matches any name containing
                        // it.
                        int search = Int32.Parse(txtSearchNpcs.Text);
                        foreach(NpcControl control in stkNpcs.Children) {
                            if(search == control.npc.id) {
                                // Matches get new controls because a WPF element can have only one
                                // parent, and the original is still in stkNpcs.
                                stkSearch.Children.Add(new NpcControl(control.npc, this));
                            }
                        }
                    } catch {
                        foreach (NpcControl control in stkNpcs.Children) {
                            if (control == null) {
                                continue;
                            }
                            if (control.npc.name == null) continue;
                            if (control.npc.name.ToLower().Contains(txtSearchNpcs.Text.ToLower())) {
                                stkSearch.Children.Add(new NpcControl(control.npc, this));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The empty-list check runs even when No is chosen. Once the last NPC is removed, the
        /// editor drops the table and hides the panel.
        /// </summary>
        private void btnRemoveThisNpc_Click(object sender, RoutedEventArgs e) {
            MessageBoxResult res = MessageBox.Show("Are you sure you want to remove this npc from this drop table?", "Remove from drop table?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if(res == MessageBoxResult.Yes) {
                data.removeNpc(selectedNpc);
            }
            if(data.npcList.Count == 0) {
                data = null;
                grdSelectedNpc.Visibility = Visibility.Hidden;
            }
        }

        private void btnEmulateDrop_Click(object sender, RoutedEventArgs e) {
            DropEmulator emulator = new DropEmulator(data);
            emulator.Show();
        }

        private void btnAddNewNpc_Click(object sender, RoutedEventArgs e) {
            // A cancelled input box returns an empty string, which has no comma and fails
            // TryParse, so nothing is added.
            String ids = Microsoft.VisualBasic.Interaction.InputBox("Enter the npcs id(s), for example: 1, 2, 67, 23, 326 (Split with ',' comma)", "Add Npc", "", -1, -1);
            if(ids.Contains(",")) {
              // Each piece has its spaces stripped before parsing, and pieces that fail are
              // skipped silently; "1, 2, x" adds 1 and 2.
              String[] split =  ids.Split(',');
                foreach(String id in split) {
                    try {
                        data.addNpc(Int32.Parse(id.Replace(" ", "")));
                    } catch {
                    }
                }
            } else {
            int id;
            if (Int32.TryParse(ids, out id)) {
                try {
                    data.addNpc(id);
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
            }
                // Runs after either branch so the label shows any NPCs just added.
                updateUseList();
        }

        private void btnCreateNewDrop_Click(object sender, RoutedEventArgs e) {
            // The table is created first so that loadNpc finds it and switches from the create
            // panel to the editor.
            initializeDropTable();
            loadNpc(selectedNpc);
        }

        private void btnCreateNewDrop_Copy_Click(object sender, RoutedEventArgs e) {
            String idText = Microsoft.VisualBasic.Interaction.InputBox("Enter the npc's id to use their drop table", "Use existing drop table", "", -1, -1);
            int id;
            // This local hides the static data field. A non-number id and an id without a table
            // both reach the error message.
            NpcDropData data = Int32.TryParse(idText, out id) ? NpcDropSystem.get().getDataFor(id) : null;
            if (data != null) {
                data.addNpc(selectedNpc);
                // loadNpc looks the table up again for selectedNpc and makes it the current data.
                loadNpc(selectedNpc);
            } else {
               MessageBox.Show("The npc " + idText + " currently doesn't exist. try again");
            }
        }

        private void button_Click(object sender, RoutedEventArgs e) {
            // Opens a window on the rare drop table held by dropSystem.
            dropTable = new RareDropTableWindow(dropSystem.rareDropTable);
            dropTable.Show();
        }

        /// <summary>
        /// Each toggle saves the whole form, tier boxes included, so a bad tier box brings up the
        /// number message here too.
        /// </summary>
        private void chbRareDropTable_Checked(object sender, RoutedEventArgs e) {
            saveNpc();
        }

        private void chbRareDropTable_Unchecked(object sender, RoutedEventArgs e) {
            saveNpc();
        }

        private void btnImportData_Click(object sender, RoutedEventArgs e) {
            string json = Microsoft.VisualBasic.Interaction.InputBox("Paste json string", "Import Data", "", -1, -1);

            // Create json into a list of drops
            json = json.Insert(0, "[");
            // Wrapping the text in brackets turns pasted objects like {..},{..} into a JSON array.
            // A cancelled box gives "[]", an empty list.
            json = json.Insert(json.Length, "]");
            // Replaces every "?" in the text, including inside strings, with "1".
            json = json.Replace("?", "1");
            List<com.rswikia.RsWikiaItem> drops = new List<com.rswikia.RsWikiaItem>();
            try {
                drops = JsonConvert.DeserializeObject<List<com.rswikia.RsWikiaItem>>(json);
            } catch (JsonException ex) {
                MessageBox.Show("The pasted text is not valid json: " + ex.Message);
                return;
            }

            foreach (var item in drops)
            {
                try
                {
                    // Items whose conversion throws are skipped silently. The rows are added
                    // without checking the current filter.
                    com.impl.NpcDrop npcDrop = item.convertToNpcDrop();
                    data.getDrops().Add(npcDrop);
                    stkDrops.Children.Add(new ui.InterfaceDrop(npcDrop, this));
                }
                catch { }
            }
            NpcDropSystem.get().saveDrops();
            
        }

        private void btnTableDropData_Click(object sender, RoutedEventArgs e) {
            // Opens a table view of the current data, which may be null.
            DropEditorSytelor.ui.TableData tableData = new DropEditorSytelor.ui.TableData(this, data);
            tableData.Show();
        }

        /// <summary>
        /// Opens the item list and closes the loading screen shown in the constructor, so the
        /// loading screen stays up until this grid has loaded.
        /// </summary>
        private void grdSelectedNpc_Loaded(object sender, RoutedEventArgs e) {
            list = new ui.ItemList();
            list.Show();
            loading.Close();
        }

        private void btnOpenItemList_Click(object sender, RoutedEventArgs e) {
            // Assumes grdSelectedNpc_Loaded has already created list. A hidden list is replaced by
            // a new window; a visible one just gets focus.
            if(list.Visibility == Visibility.Hidden) {
                list = new ui.ItemList();
                list.Show();
            } else {
                list.Focus();
            }
        }
    }
}
