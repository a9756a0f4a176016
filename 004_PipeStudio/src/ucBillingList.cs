/*
 * Builds a bill of materials from the design held in RAM_Globale and shows it as a list of
 * cfBillingItem controls. RiempiBillingItems walks floors, pipe trees and their nodes, optionally
 * narrowed by floor, tree or sensor. It sums pipe lengths, counts other node types and adds
 * derived items such as clips, joints, glue and labels. RiempiBillingList and StructToForm then
 * turn those totals into display controls and hole statistics. The filter combos must be filled by
 * RiempiCombo before any recomputation, because the filtering reads their selected rows, and
 * updateList keeps the event handlers quiet while they are filled. Print reruns the same
 * collection and writes the result into a copy of an Excel template, which it then opens as PDF or
 * XLS or sends to a printer.
 */
using NLog;
using Spire.Xls;
using Spire.Xls.Core.Spreadsheet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PipeStudio
{
	public class ucBillingList : UserControl
	{
		/// <summary>
		/// Cell addresses on the template's first worksheet where Print writes the header values
		/// and, in C_NOTE, the total hole count.
		/// </summary>
		private const string C_ID_IMPIANTO = "A14";
		private const string C_FLOOR = "C14";
		private const string C_MACCHINA = "E14";
		private const string C_DATE = "G14";
		private const string C_NOTE = "A34";

		private readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Multiplier in the clip formula; with 1 it leaves the clip count at twice the joint
		/// count.
		/// </summary>
		private readonly int n_round_clip = 1;

		/// <summary>
		/// Multiplier in the joint formula; with 1.0 the joint count is just the tree length
		/// divided by 3.
		/// </summary>
		private readonly double n_round_joint = 1.0;

		private readonly RAM_Globale _RAM_GLOBALE;

		/// <summary>
		/// While false, rbFilter_CheckedChanged and cmbFilter_SelectedIndexChanged return at once,
		/// so filling or setting the combos from code does not trigger a recomputation.
		/// </summary>
		private bool updateList;

		/// <summary>
		/// Number of hole-type nodes (manual hole, end, test and flex caps) counted in the last
		/// RiempiBillingItems pass, including those with diameter 0.
		/// </summary>
		private int hole_numer;

		/// <summary>
		/// Per-tree values, overwritten for each tree that has a root and added into billingItems
		/// right away.
		/// </summary>
		private int n_clip;

		private int n_joint;

		/// <summary>
		/// Distinct non-zero hole diameters, kept in the order they are first met.
		/// </summary>
		private readonly List<double> hole_sizes = new List<double>();

		/// <summary>
		/// Display controls keyed by node type, rebuilt from billingItems by RiempiBillingList.
		/// </summary>
		private readonly Dictionary<PipeEnum.NodeType, cfBillingItem> billingList;

		/// <summary>
		/// Quantity per node type: summed lengths for pipe types, piece counts for everything else.
		/// </summary>
		private readonly Dictionary<PipeEnum.NodeType, double> billingItems;

		/// <summary>
		/// Active filter; StructToForm and Print pass it to RiempiBillingItems.
		/// </summary>
		private PipeEnum.FiltersBilling currebtFilter;

		private IContainer components;

		private Panel pnlMain;

		private FlowLayoutPanel flpBillingList;

		private Panel pnlStat;

		internal Label lblInfoDimFori;

		internal Label lblInfoNFori;

		internal Label label10;

		internal Label lblNFori;

		internal Label lblDimFori;

		private Panel panel1;

		internal Label label4;

		private Panel pnlLeft;

		private RadioButton rbSensor;

		private RadioButton rbTree;

		private RadioButton rbFloor;

		private RadioButton rbAll;

		private Label lblAll;

		private ComboBox cmbSensor;

		private Label lblBySensor;

		private ComboBox cmbTree;

		private ComboBox cmbFloor;

		private Label lblByTree;

		private Label lblByFloor;

		private Button btnMenu;

		private Button btnCloseSettings;

		private Panel panel3;

		private Label label1;

		private System.DirectoryServices.DirectoryEntry directoryEntry1;

		public ucBillingList()
		{
			// The dictionaries are created before InitializeComponent, so they exist before any
			// designer-wired handler can run.
			_RAM_GLOBALE = RAM_Globale.Instance;
			billingList = new Dictionary<PipeEnum.NodeType, cfBillingItem>();
			billingItems = new Dictionary<PipeEnum.NodeType, double>();
			InitializeComponent();
		}

		/// <summary>
		/// Creates one cfBillingItem per billingItems entry, so it has to run after
		/// RiempiBillingItems. Each item's Aggiorna event calls StructToForm, which rebuilds the
		/// whole list. With sizes 22 and 25 the label text is "22" + HDIA + " 25" + HDIA + " ",
		/// ending in a space.
		/// </summary>
		private void RiempiBillingList()
		{
			try
			{
				billingList.Clear();
				foreach (KeyValuePair<PipeEnum.NodeType, double> billingItem in billingItems)
				{
					cfBillingItem itemControl = new cfBillingItem(billingItem.Key, billingItem.Value);
					itemControl.Aggiorna += delegate
					{
						StructToForm();
					};
					billingList.Add(billingItem.Key, itemControl);
				}
				string holeSizesText = "";
				foreach (double hole_size in hole_sizes)
				{
					holeSizesText = holeSizesText + hole_size + PipeStatic.MeUnit.HDIA + " ";
				}
				lblInfoNFori.Text = "#" + hole_numer;
				lblInfoDimFori.Text = holeSizesText;
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		/// <summary>
		/// Clears all totals and collects them again for the given filter. Only the floors, trees
		/// and sensor roots that match the combo selections are counted. Derived items are added
		/// once every tree has been walked.
		/// </summary>
		private void RiempiBillingItems(PipeEnum.FiltersBilling filter)
		{
			try
			{
				hole_numer = 0;
				hole_sizes.Clear();
				billingItems.Clear();
				foreach (R_Floor floor in _RAM_GLOBALE.Solution.Design.r_Floor)
				{
					if (floor == null)
					{
						continue;
					}
					// In the "all" combo rows the index is -1, so a -1 keeps every floor or every
					// tree.
					if (filter != PipeEnum.FiltersBilling.ALL)
					{
						int floorIndex = 0;
						if (filter == PipeEnum.FiltersBilling.BYFLOOR)
						{
							// cmbFloor's value column holds strings, so "-1" or the floor slot
							// number is parsed here.
							floorIndex = Convert.ToInt32(cmbFloor.SelectedValue);
						}
						if (filter == PipeEnum.FiltersBilling.BYTREE)
						{
							// A tree row carries two indexes, the floor slot in column 0 and the
							// tree position on that floor in column 1. The row is read directly
							// because the combo's value member holds only the floor index.
							DataRowView treeRow = (DataRowView)cmbTree.Items[cmbTree.SelectedIndex];
							floorIndex = Convert.ToInt32(treeRow.Row[0]);
							Convert.ToInt32(treeRow.Row[1]);
						}
						// The reference comparison keeps only the floor object in the selected
						// slot.
						if (filter == PipeEnum.FiltersBilling.BYFLOOR && floorIndex != -1 && !ReferenceEquals(floor, _RAM_GLOBALE.Solution.Design.r_Floor[floorIndex]))
						{
							continue;
						}
						if (filter == PipeEnum.FiltersBilling.BYTREE && floorIndex != -1 && !ReferenceEquals(floor, _RAM_GLOBALE.Solution.Design.r_Floor[floorIndex]))
						{
							continue;
						}
					}
					foreach (T_PipeTree tree in floor.r_Tree)
					{
						int treeIndex = 0;
						if (filter == PipeEnum.FiltersBilling.BYTREE)
						{
							DataRowView treeRow = (DataRowView)cmbTree.Items[cmbTree.SelectedIndex];
							treeIndex = Convert.ToInt32(treeRow.Row[1]);
						}
						// All trees are kept unless the filter is BYTREE with a real tree index,
						// in which case only the tree at that position on the floor passes.
						if (filter != PipeEnum.FiltersBilling.BYTREE || treeIndex == -1 || ReferenceEquals(tree, floor.r_Tree[treeIndex]))
						{
							Guid guid = Guid.Empty;
							if (filter == PipeEnum.FiltersBilling.BYSENSOR)
							{
								_ = (DataRowView)cmbSensor.Items[cmbSensor.SelectedIndex];
								// Guid.Empty is the "all" sensor row. With any other value, only
								// trees whose root is a T_SensorMachine with that ID are counted.
								// Trees with no root are skipped in either case.
								guid = Guid.Parse(cmbSensor.SelectedValue.ToString());
								if (tree.root == null || (((T_SensorMachine)tree.root).ID != guid && guid != Guid.Empty))
								{
									continue;
								}
							}
							// Nodes are listed in preorder from the root. When the root is a
							// sensor machine with an exhaust branch, that branch's nodes are
							// appended.
							List<T_PipeNode> list = tree.GET_Node_Preorder_List(null);
							if (tree.root != null && tree.root is T_SensorMachine sensorMachine && sensorMachine.exhaust != null)
							{
								list.AddRange(tree.GET_Node_Preorder_List(sensorMachine.exhaust));
							}
							foreach (T_PipeNode item in list)
							{
								try
								{
									// Every hole-type node adds to hole_numer. Manual holes stop
									// here, so they are never billed as items. End, test and flex
									// caps fall through and are also counted as items of their own
									// type.
									if (item.TYPE == PipeEnum.NodeType.N_MANUAL_HOLE || item.TYPE == PipeEnum.NodeType.N_END_CAP || item.TYPE == PipeEnum.NodeType.N_TEST_CAP || item.TYPE == PipeEnum.NodeType.N_FLEX_CAP)
									{
										double r_dia = ((T_Hole)item).r_dia;
										hole_numer++;
										// Diameters of 0 and repeats are left out of the size
										// list, but they still count as holes.
										if (!hole_sizes.Contains(r_dia) && r_dia != 0.0)
										{
											hole_sizes.Add(((T_Hole)item).r_dia);
										}
										if (item.TYPE != PipeEnum.NodeType.N_FLEX_CAP && item.TYPE != PipeEnum.NodeType.N_END_CAP && item.TYPE != PipeEnum.NodeType.N_TEST_CAP)
										{
											continue;
										}
									}
									if (item.TYPE == PipeEnum.NodeType.N_FILTER)
									{
										// A filter whose FIX_DP equals the FABS10 or FABS25
										// setting from the FILTER section adds to that filter
										// item. It then falls through and is also counted under
										// its own node type.
										if (item.FIX_DP == PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", $"FABS{10}"))
										{
											if (billingItems.ContainsKey(PipeEnum.NodeType.A_FILTER_10))
											{
												billingItems[PipeEnum.NodeType.A_FILTER_10]++;
											}
											else
											{
												billingItems.Add(PipeEnum.NodeType.A_FILTER_10, 1.0);
											}
										}
										if (item.FIX_DP == PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", $"FABS{25}"))
										{
											if (billingItems.ContainsKey(PipeEnum.NodeType.A_FILTER_25))
											{
												billingItems[PipeEnum.NodeType.A_FILTER_25]++;
											}
											else
											{
												billingItems.Add(PipeEnum.NodeType.A_FILTER_25, 1.0);
											}
										}
									}
									// Pipe nodes add their GET_NODE_LENGTH(0) length, all other
									// nodes add 1. The first occurrence of a type creates its
									// entry with that same value.
									if (billingItems.ContainsKey(item.TYPE))
									{
										if (item is T_Pipe)
										{
											billingItems[item.TYPE] += item.GET_NODE_LENGTH(0);
										}
										else
										{
											billingItems[item.TYPE]++;
										}
										continue;
									}
									double value = 1.0;
									if (item is T_Pipe)
									{
										value = item.GET_NODE_LENGTH(0);
									}
									billingItems.Add(item.TYPE, value);
								}
								catch (Exception ex)
								{
									logger.Error(ex.Message);
								}
							}
							if (tree.root != null)
							{
								// Joints are the tree's real total length divided by 3, rounded by
								// Convert.ToInt32, which rounds halves to even. A length of 10.5
								// gives 3.5, which rounds to 4 joints and 8 clips. A length of 7.5
								// gives 2.5, which rounds to 2 joints and 4 clips.
								n_joint = Convert.ToInt32(tree.GET_TotalNodesLenght(null, PipeEnum.TreeMeasureMode.Real) / 3.0 * n_round_joint);
								n_clip = n_joint * 2 * n_round_clip;
								// A root with both next[0] and next[1] set adds one
								// A_SENSOR_FAD100.
								if (tree.root.next[0] != null && tree.root.next[1] != null)
								{
									if (billingItems.ContainsKey(PipeEnum.NodeType.A_SENSOR_FAD100))
									{
										billingItems[PipeEnum.NodeType.A_SENSOR_FAD100] += 1.0;
									}
									else
									{
										billingItems.Add(PipeEnum.NodeType.A_SENSOR_FAD100, 1.0);
									}
								}
								if (n_clip != 0)
								{
									if (billingItems.ContainsKey(PipeEnum.NodeType.A_CLIP))
									{
										billingItems[PipeEnum.NodeType.A_CLIP] += n_clip;
									}
									else
									{
										billingItems[PipeEnum.NodeType.A_CLIP] = n_clip;
									}
								}
								if (n_joint != 0)
								{
									if (billingItems.ContainsKey(PipeEnum.NodeType.A_JOINT))
									{
										billingItems[PipeEnum.NodeType.A_JOINT] += n_joint;
									}
									else
									{
										billingItems[PipeEnum.NodeType.A_JOINT] = n_joint;
									}
								}
								// The tree's accessories are added by their stated number, merging
								// with any nodes of the same type.
								foreach (T_Accessory accessory in tree.accessoryList)
								{
									if (billingItems.ContainsKey(accessory.type))
									{
										billingItems[accessory.type] += accessory.number;
									}
									else
									{
										billingItems[accessory.type] = accessory.number;
									}
								}
							}
						}
					}
				}
				// Glue is added only if the design has no glue entry yet, as 1 plus the PVC length
				// divided by 300, rounded. For example, 450 gives 1 + 2 = 3. PVC length is then
				// raised by a tenth, so 450 becomes 495.
				if (billingItems.ContainsKey(PipeEnum.NodeType.N_PVC_PIPE) && billingItems[PipeEnum.NodeType.N_PVC_PIPE] != 0.0)
				{
					if (!billingItems.ContainsKey(PipeEnum.NodeType.A_GLUE250))
					{
						billingItems.Add(PipeEnum.NodeType.A_GLUE250, 1 + Convert.ToInt32(billingItems[PipeEnum.NodeType.N_PVC_PIPE] / 300.0));
					}
					if (billingItems.ContainsKey(PipeEnum.NodeType.N_PVC_PIPE))
					{
						billingItems[PipeEnum.NodeType.N_PVC_PIPE] += billingItems[PipeEnum.NodeType.N_PVC_PIPE] / 10.0;
					}
				}
				// One label per hole counted.
				if (hole_numer != 0)
				{
					if (billingItems.ContainsKey(PipeEnum.NodeType.A_LABELS))
					{
						billingItems[PipeEnum.NodeType.A_LABELS] += hole_numer;
					}
					else
					{
						billingItems[PipeEnum.NodeType.A_LABELS] = hole_numer;
					}
				}
				try
				{
					// Flex caps are taken off the T-fitting count, and the T entry is dropped when
					// it reaches exactly 0. If there is no T-fitting entry, the lookup throws and
					// only a warning is logged, leaving the other totals intact.
					if (billingItems.Keys.Contains(PipeEnum.NodeType.N_FLEX_CAP))
					{
						billingItems[PipeEnum.NodeType.N_FITTING_T] -= billingItems[PipeEnum.NodeType.N_FLEX_CAP];
						if (billingItems[PipeEnum.NodeType.N_FITTING_T] == 0.0)
						{
							billingItems.Remove(PipeEnum.NodeType.N_FITTING_T);
						}
					}
				}
				catch (Exception ex2)
				{
					logger.Warn(ex2.Message);
				}
			}
			catch (Exception ex3)
			{
				logger.Error(ex3.Message);
			}
		}

		/// <summary>
		/// Fills cmbFloor with an "all" row (-1) followed by one row per non-null floor slot up to
		/// MAX_NUM_FLOOR. The slot number is kept as a string value, and RiempiBillingItems and
		/// Print use it to index r_Floor.
		/// </summary>
		private void RiempiFloorList()
		{
			try
			{
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add();
				dataSet.Tables[0].Columns.Add(new DataColumn("Indice", Type.GetType("System.String")));
				dataSet.Tables[0].Columns.Add(new DataColumn("Label", Type.GetType("System.String")));
				object[] row = new object[2]
				{
					-1,
					PipeFunction.GET_String("_ALL")
				};
				dataSet.Tables[0].Rows.Add(row);
				try
				{
					for (int i = 0; i < PipeStatic.MAX_NUM_FLOOR; i++)
					{
						if (_RAM_GLOBALE.Solution.Design.r_Floor[i] != null)
						{
							row = new object[2]
							{
								i,
								_RAM_GLOBALE.Solution.Design.r_Floor[i].i_label
							};
							dataSet.Tables[0].Rows.Add(row);
						}
					}
				}
				catch (Exception ex)
				{
					logger.Debug(ex.Message);
				}
				// Setting DataSource and SelectedIndex can raise SelectedIndexChanged, which is
				// why RiempiCombo clears updateList around this.
				cmbFloor.DataSource = dataSet.Tables[0];
				cmbFloor.SelectedIndex = 0;
				cmbFloor.DisplayMember = "Label";
				cmbFloor.ValueMember = "Indice";
			}
			catch (Exception ex2)
			{
				logger.Error(ex2.Message);
			}
		}

		/// <summary>
		/// Fills cmbSensor with an "all" row (Guid.Empty) followed by the i_tree_id of each sensor
		/// that has one. RiempiBillingItems compares that ID with T_SensorMachine.ID.
		/// </summary>
		private void RiempiSensorList()
		{
			try
			{
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add();
				dataSet.Tables[0].Columns.Add(new DataColumn("Indice", Type.GetType("System.Guid")));
				dataSet.Tables[0].Columns.Add(new DataColumn("Label", Type.GetType("System.String")));
				object[] row = new object[2]
				{
					Guid.Empty,
					PipeFunction.GET_String("_ALL")
				};
				dataSet.Tables[0].Rows.Add(row);
				try
				{
					foreach (R_Sensor sensor in _RAM_GLOBALE.Solution.Sensors)
					{
						if (sensor != null && !(sensor.i_tree_id == Guid.Empty))
						{
							row = new object[2]
							{
								sensor.i_tree_id,
								sensor.s_label
							};
							dataSet.Tables[0].Rows.Add(row);
						}
					}
				}
				catch (Exception ex)
				{
					logger.Warn(ex.Message);
				}
				cmbSensor.DataSource = dataSet.Tables[0];
				cmbSensor.SelectedIndex = 0;
				cmbSensor.DisplayMember = "Label";
				cmbSensor.ValueMember = "Indice";
			}
			catch (Exception ex2)
			{
				logger.Error(ex2.Message);
			}
		}

		/// <summary>
		/// Fills cmbTree with rows of floor slot, tree position and label, starting with a -1/-1
		/// "all" row. Tree positions restart at 0 on each floor, matching the r_Tree index used by
		/// RiempiBillingItems.
		/// </summary>
		private void RiempiTreeList()
		{
			try
			{
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add();
				dataSet.Tables[0].Columns.Add(new DataColumn("Indice", Type.GetType("System.String")));
				dataSet.Tables[0].Columns.Add(new DataColumn("Tree", Type.GetType("System.String")));
				dataSet.Tables[0].Columns.Add(new DataColumn("Label", Type.GetType("System.String")));
				object[] row = new object[3]
				{
					-1,
					-1,
					PipeFunction.GET_String("_ALL")
				};
				dataSet.Tables[0].Rows.Add(row);
				try
				{
					for (int i = 0; i < PipeStatic.MAX_NUM_FLOOR; i++)
					{
						if (_RAM_GLOBALE.Solution.Design.r_Floor[i] != null)
						{
							int treeIndex = 0;
							foreach (T_PipeTree tree in _RAM_GLOBALE.Solution.Design.r_Floor[i].r_Tree)
							{
								row = new object[3]
								{
									i,
									treeIndex,
									_RAM_GLOBALE.Solution.Design.r_Floor[i].i_label + " TREE #" + treeIndex
								};
								dataSet.Tables[0].Rows.Add(row);
								treeIndex++;
							}
						}
					}
				}
				catch (Exception ex)
				{
					logger.Debug(ex.Message);
				}
				cmbTree.DataSource = dataSet.Tables[0];
				cmbTree.SelectedIndex = 0;
				cmbTree.DisplayMember = "Label";
				cmbTree.ValueMember = "Indice";
			}
			catch (Exception ex2)
			{
				logger.Error(ex2.Message);
			}
		}

		/// <summary>
		/// Recomputes the totals, rebuilds the display controls and refreshes the hole labels. A
		/// sensor left in CurrentSensor by other code switches the filter to that sensor once and
		/// is then cleared. updateList is held false meanwhile so that setting cmbSensor does not
		/// start a second recomputation.
		/// </summary>
		public void StructToForm()
		{
			try
			{
				if (_RAM_GLOBALE.CurrentSensor != null)
				{
					updateList = false;
					currebtFilter = PipeEnum.FiltersBilling.BYSENSOR;
					cmbSensor.SelectedValue = _RAM_GLOBALE.CurrentSensor.i_tree_id;
					_RAM_GLOBALE.CurrentSensor = null;
					updateList = true;
				}
				RiempiBillingItems(currebtFilter);
				RiempiBillingList();
				flpBillingList.Controls.Clear();
				foreach (cfBillingItem value in billingList.Values)
				{
					flpBillingList.Controls.Add(value);
				}
				string holeSizesText = "";
				foreach (double hole_size in hole_sizes)
				{
					holeSizesText = holeSizesText + hole_size + PipeStatic.MeUnit.HDIA + " ";
				}
				lblInfoNFori.Text = "#" + hole_numer;
				lblInfoDimFori.Text = holeSizesText;
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		public void FormToStruct()
		{
		}

		/// <summary>
		/// Fills all three combos with updateList off, so no handler recomputes against half-filled
		/// lists. The flag is turned on again afterwards.
		/// </summary>
		public void RiempiCombo()
		{
			try
			{
				updateList = false;
				RiempiFloorList();
				RiempiSensorList();
				RiempiTreeList();
				updateList = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		private void ucBillingList_Load(object sender, EventArgs e)
		{
			try
			{
				// Translates the controls first, then fills the combos before StructToForm,
				// because the filtering reads the combos' selected rows.
				PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlLeft), _RAM_GLOBALE.Dictionary);
				PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlMain), _RAM_GLOBALE.Dictionary);
				RiempiCombo();
				StructToForm();
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		/// <summary>
		/// CheckedChanged fires for both the button being cleared and the one being checked. Only
		/// the checked button sets the filter from its Tag and recomputes.
		/// </summary>
		private void rbFilter_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!updateList)
				{
					return;
				}
				RadioButton radioButton = (RadioButton)sender;
				if (!radioButton.Checked)
				{
					return;
				}
				switch (radioButton.Tag.ToString())
				{
				case "_ALL":
					currebtFilter = PipeEnum.FiltersBilling.ALL;
					break;
				case "_FLOOR":
					currebtFilter = PipeEnum.FiltersBilling.BYFLOOR;
					break;
				case "_SENSOR":
					currebtFilter = PipeEnum.FiltersBilling.BYSENSOR;
					break;
				case "_TREE":
					currebtFilter = PipeEnum.FiltersBilling.BYTREE;
					break;
				}
				StructToForm();
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		private void cmbFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (!updateList)
				{
					return;
				}
				// A combo change also checks its radio button. If that radio was not already
				// checked, rbFilter_CheckedChanged recomputes too, before the call below.
				switch (((ComboBox)sender).Tag.ToString())
				{
				case "_FLOOR":
					currebtFilter = PipeEnum.FiltersBilling.BYFLOOR;
					rbFloor.Checked = true;
					break;
				case "_TREE":
					currebtFilter = PipeEnum.FiltersBilling.BYTREE;
					rbTree.Checked = true;
					break;
				case "_SENSOR":
					currebtFilter = PipeEnum.FiltersBilling.BYSENSOR;
					rbSensor.Checked = true;
					break;
				}
				StructToForm();
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		private void btnMenu_Click(object sender, EventArgs e)
		{
			try
			{
				// Toggles the filter panel and swaps the menu button image to match its
				// visibility.
				pnlLeft.Visible = !pnlLeft.Visible;
				btnMenu.BackgroundImage = (pnlLeft.Visible ? PipeStudio.Properties.Resources.button_menu_R : PipeStudio.Properties.Resources.button_menu);
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		/// <summary>
		/// Recomputes only when the module dialog returns Yes.
		/// </summary>
		public void addForm()
		{
			try
			{
				FormDialogModule formDialogModule = new FormDialogModule();
				if (formDialogModule.ShowDialog() == DialogResult.Yes)
				{
					StructToForm();
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		/// <summary>
		/// Toggles the hole statistics panel, which starts hidden.
		/// </summary>
		public void showHideStat()
		{
			try
			{
				pnlStat.Visible = !pnlStat.Visible;
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		private void btnCloseSettings_Click(object sender, EventArgs e)
		{
			try
			{
				showHideStat();
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message);
			}
		}

		/// <summary>
		/// The file dialog is shown first, but its result is only checked after the workbook has
		/// been filled and saved. The name has minute precision, so a file from the same minute is
		/// deleted before the template copy to let File.Copy succeed.
		/// </summary>
		public void Print()
		{
			try
			{
				FormDialogFile formDialogFile = new FormDialogFile();
				DialogResult dialogResult = formDialogFile.ShowDialog();
				string fileName = "billing_list" + DateTime.Now.ToString("_yyyyMMdd_HH_mm");
				if (File.Exists(PipeStatic.FOLDER_DOC_DIR + fileName + ".xls"))
				{
					File.Delete(PipeStatic.FOLDER_DOC_DIR + fileName + ".xls");
				}
				File.Copy(PipeStatic.FILE_CURRENT_BILLING_DIR, PipeStatic.FOLDER_DOC_DIR + fileName + ".xls");
				Workbook workbook = new Workbook();
				workbook.LoadFromFile(PipeStatic.FOLDER_DOC_DIR + fileName + ".xls");
				Worksheet worksheet = workbook.Worksheets[0];
				string productName = "";
				string productCode = "";
				string productDesc = "";
				double quantity = 0.0;
				double packs = 0.0;
				double pipeBars = 0.0;
				// Applies a pending CurrentSensor just as StructToForm does, then recollects the
				// totals so the sheet matches the current filter.
				if (_RAM_GLOBALE.CurrentSensor != null)
				{
					updateList = false;
					currebtFilter = PipeEnum.FiltersBilling.BYSENSOR;
					cmbSensor.SelectedValue = _RAM_GLOBALE.CurrentSensor.i_tree_id;
					_RAM_GLOBALE.CurrentSensor = null;
					updateList = true;
				}
				RiempiBillingItems(currebtFilter);
				// Item rows start at sheet row 18, one per billingItems key, with columns 1, 3, 5,
				// 7 and 8 for name, code, description, quantity and packs.
				int rowIndex = 18;
				IniParser iniParser = new IniParser(PipeStatic.FILE_CATALOG_DIR, false);
				foreach (PipeEnum.NodeType key in billingItems.Keys)
				{
					try
					{
						// Name, code, description and pack size come from DicSt_Prodotti and the
						// catalog INI section named after the node type. If a lookup or the PZ
						// conversion throws, that item is skipped, and because rowIndex is not
						// advanced the next item takes its row.
						productName = PipeFunction.GET_String(PipeStatic.DicSt_Prodotti[key]);
						productCode = PipeFunction.GET_String(iniParser.GetSetting(key.ToString(), "CODE"));
						productDesc = PipeFunction.GET_String(iniParser.GetSetting(key.ToString(), "DESC"));
						int qt_pk = Convert.ToInt32(iniParser.GetSetting(key.ToString(), "PZ"));
						quantity = billingItems[key];
						packs = PipeFunction.GET_Pack(key, quantity, qt_pk);
						if (key == PipeEnum.NodeType.N_PVC_PIPE)
						{
							// The bar count is the truncated length over PIPE_SIZE plus one. The
							// cell then shows bars with the length in metres, rounded with "N0",
							// in parentheses.
							pipeBars = (int)quantity / PipeStatic.PIPE_SIZE + 1;
						}
						// The header and note cells are rewritten on every row with the same
						// values.
						string noteText = PipeFunction.GET_String("_TotaleFori:") + " " + hole_numer;
						((XlsRange)worksheet.Range[C_NOTE]).Value = noteText;
						((XlsRange)worksheet.Range[C_ID_IMPIANTO]).Value = _RAM_GLOBALE.Solution.i_label;
						((XlsRange)worksheet.Range[C_FLOOR]).Value = ((cmbFloor.SelectedIndex == 0) ? PipeFunction.GET_String("_ALL") : _RAM_GLOBALE.Solution.Design.r_Floor[Convert.ToInt32(cmbFloor.SelectedValue)].i_label);
						((XlsRange)worksheet.Range[C_MACCHINA]).Value = ((cmbSensor.SelectedIndex == 0) ? PipeFunction.GET_String("_ALL") : cmbSensor.Text);
						((XlsRange)worksheet.Range[C_DATE]).Value = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
						((XlsRange)worksheet.Range[rowIndex, 1]).Value = productName;
						((XlsRange)worksheet.Range[rowIndex, 3]).Value = productCode;
						((XlsRange)worksheet.Range[rowIndex, 5]).Value = productDesc;
						((XlsRange)worksheet.Range[rowIndex, 7]).Value = quantity.ToString();
						if (key == PipeEnum.NodeType.N_PVC_PIPE)
						{
							((XlsRange)worksheet.Range[rowIndex, 7]).Value = $"{pipeBars}({quantity.ToString("N0")}m)";
						}
						if (key == PipeEnum.NodeType.N_FLEX_PIPE)
						{
							((XlsRange)worksheet.Range[rowIndex, 7]).Value = $"({quantity}m)";
						}
						((XlsRange)worksheet.Range[rowIndex, 8]).Value = packs.ToString();
						rowIndex++;
					}
					catch (Exception ex)
					{
						logger.Warn(ex.Message);
					}
				}
				workbook.Save();
				// Only OK acts on the saved file. "_PDF" opens a PDF and deletes the xls, "_XLS"
				// keeps and opens the xls, and any other action prints and then deletes the xls.
				// Failures to start the viewer are ignored.
				if (dialogResult == DialogResult.OK)
				{
					Process process = new Process();
					ProcessStartInfo processStartInfo = new ProcessStartInfo();
					switch (formDialogFile.action)
					{
					case "_PDF":
						worksheet.SaveToPdf(PipeStatic.FOLDER_DOC_DIR + fileName + ".pdf");
						processStartInfo.UseShellExecute = true;
						processStartInfo.FileName = PipeStatic.FOLDER_DOC_DIR + fileName + ".pdf";
						process.StartInfo = processStartInfo;
						try
						{
							process.Start();
						}
						catch (Exception)
						{
						}
						File.Delete(PipeStatic.FOLDER_DOC_DIR + fileName + ".xls");
						break;
					case "_XLS":
						process = new Process();
						processStartInfo = new ProcessStartInfo
						{
							UseShellExecute = true,
							FileName = PipeStatic.FOLDER_DOC_DIR + fileName + ".xls"
						};
						process.StartInfo = processStartInfo;
						try
						{
							process.Start();
						}
						catch (Exception)
						{
						}
						break;
					default:
					{
						PrintDialog printDialog = new PrintDialog
						{
							AllowPrintToFile = true,
							AllowCurrentPage = true,
							AllowSomePages = true,
							AllowSelection = true,
							UseEXDialog = true
						};
						// Page range and print dialog are attached to the workbook so that its
						// PrintDocument uses the user's choices.
						printDialog.PrinterSettings.FromPage = 0;
						printDialog.PrinterSettings.ToPage = 0;
						workbook.PrintDialog = printDialog;
						PrintDocument printDocument = workbook.PrintDocument;
						if (printDialog.ShowDialog() == DialogResult.OK)
						{
							printDocument.Print();
						}
						File.Delete(PipeStatic.FOLDER_DOC_DIR + fileName + ".xls");
						break;
					}
					}
				}
			}
			catch (Exception ex2)
			{
				logger.Error(ex2.Message);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the handlers. rbAll is checked before its CheckedChanged
		/// handler is attached, so construction raises no filter event. The tree radio, label and
		/// combo are created hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.flpBillingList = new System.Windows.Forms.FlowLayoutPanel();
			this.pnlStat = new System.Windows.Forms.Panel();
			this.btnCloseSettings = new System.Windows.Forms.Button();
			this.lblInfoDimFori = new System.Windows.Forms.Label();
			this.lblInfoNFori = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblNFori = new System.Windows.Forms.Label();
			this.lblDimFori = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.lblByFloor = new System.Windows.Forms.Label();
			this.lblByTree = new System.Windows.Forms.Label();
			this.cmbFloor = new System.Windows.Forms.ComboBox();
			this.cmbTree = new System.Windows.Forms.ComboBox();
			this.lblBySensor = new System.Windows.Forms.Label();
			this.cmbSensor = new System.Windows.Forms.ComboBox();
			this.lblAll = new System.Windows.Forms.Label();
			this.rbAll = new System.Windows.Forms.RadioButton();
			this.rbFloor = new System.Windows.Forms.RadioButton();
			this.rbTree = new System.Windows.Forms.RadioButton();
			this.rbSensor = new System.Windows.Forms.RadioButton();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.btnMenu = new System.Windows.Forms.Button();
			this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
			this.pnlMain.SuspendLayout();
			this.pnlStat.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlLeft.SuspendLayout();
			this.panel3.SuspendLayout();
			base.SuspendLayout();
			this.pnlMain.BackColor = System.Drawing.Color.Transparent;
			this.pnlMain.Controls.Add(this.flpBillingList);
			this.pnlMain.Controls.Add(this.pnlStat);
			this.pnlMain.Controls.Add(this.panel1);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(240, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(875, 599);
			this.pnlMain.TabIndex = 0;
			this.flpBillingList.AutoScroll = true;
			this.flpBillingList.Dock = System.Windows.Forms.DockStyle.Left;
			this.flpBillingList.Location = new System.Drawing.Point(0, 97);
			this.flpBillingList.Name = "flpBillingList";
			this.flpBillingList.Size = new System.Drawing.Size(425, 455);
			this.flpBillingList.TabIndex = 0;
			this.pnlStat.BackColor = System.Drawing.Color.White;
			this.pnlStat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlStat.Controls.Add(this.btnCloseSettings);
			this.pnlStat.Controls.Add(this.lblInfoDimFori);
			this.pnlStat.Controls.Add(this.lblInfoNFori);
			this.pnlStat.Controls.Add(this.label10);
			this.pnlStat.Controls.Add(this.lblNFori);
			this.pnlStat.Controls.Add(this.lblDimFori);
			this.pnlStat.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlStat.Location = new System.Drawing.Point(0, 0);
			this.pnlStat.MaximumSize = new System.Drawing.Size(425, 150);
			this.pnlStat.Name = "pnlStat";
			this.pnlStat.Size = new System.Drawing.Size(425, 97);
			this.pnlStat.TabIndex = 502;
			this.pnlStat.Visible = false;
			this.btnCloseSettings.BackColor = System.Drawing.Color.Gainsboro;
			this.btnCloseSettings.BackgroundImage = PipeStudio.Properties.Resources.button_CLOSE;
			this.btnCloseSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnCloseSettings.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
			this.btnCloseSettings.FlatAppearance.BorderSize = 0;
			this.btnCloseSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCloseSettings.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnCloseSettings.ForeColor = System.Drawing.Color.Transparent;
			this.btnCloseSettings.Location = new System.Drawing.Point(345, 2);
			this.btnCloseSettings.Name = "btnCloseSettings";
			this.btnCloseSettings.Size = new System.Drawing.Size(25, 25);
			this.btnCloseSettings.TabIndex = 506;
			this.btnCloseSettings.Tag = "_offline";
			this.btnCloseSettings.UseVisualStyleBackColor = false;
			this.btnCloseSettings.Click += new System.EventHandler(btnCloseSettings_Click);
			this.lblInfoDimFori.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblInfoDimFori.Location = new System.Drawing.Point(189, 60);
			this.lblInfoDimFori.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblInfoDimFori.Name = "lblInfoDimFori";
			this.lblInfoDimFori.Size = new System.Drawing.Size(182, 33);
			this.lblInfoDimFori.TabIndex = 505;
			this.lblInfoDimFori.Text = "_22mm 25mm";
			this.lblInfoNFori.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblInfoNFori.Location = new System.Drawing.Point(189, 36);
			this.lblInfoNFori.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblInfoNFori.Name = "lblInfoNFori";
			this.lblInfoNFori.Size = new System.Drawing.Size(87, 20);
			this.lblInfoNFori.TabIndex = 497;
			this.lblInfoNFori.Text = "_0";
			this.lblInfoNFori.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label10.BackColor = System.Drawing.Color.Gainsboro;
			this.label10.Dock = System.Windows.Forms.DockStyle.Top;
			this.label10.Font = new System.Drawing.Font("Arial", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label10.ForeColor = System.Drawing.Color.Crimson;
			this.label10.Location = new System.Drawing.Point(0, 0);
			this.label10.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
			this.label10.Name = "label10";
			this.label10.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.label10.Size = new System.Drawing.Size(423, 30);
			this.label10.TabIndex = 498;
			this.label10.Text = "_Note BillingList";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNFori.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblNFori.Location = new System.Drawing.Point(1, 36);
			this.lblNFori.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblNFori.Name = "lblNFori";
			this.lblNFori.Size = new System.Drawing.Size(194, 20);
			this.lblNFori.TabIndex = 495;
			this.lblNFori.Text = "_Numero Fori:";
			this.lblNFori.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDimFori.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblDimFori.Location = new System.Drawing.Point(36, 56);
			this.lblDimFori.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblDimFori.Name = "lblDimFori";
			this.lblDimFori.Size = new System.Drawing.Size(159, 20);
			this.lblDimFori.TabIndex = 503;
			this.lblDimFori.Text = "_Dimensione Fori:";
			this.lblDimFori.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.label4);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 552);
			this.panel1.MaximumSize = new System.Drawing.Size(425, 150);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(425, 47);
			this.panel1.TabIndex = 503;
			this.label4.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label4.ForeColor = System.Drawing.Color.DimGray;
			this.label4.Location = new System.Drawing.Point(5, 10);
			this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(367, 37);
			this.label4.TabIndex = 495;
			this.label4.Text = "_numero_stimato_sulla_base_del_layout_del_impianto";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblByFloor.Font = new System.Drawing.Font("Arial", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblByFloor.ForeColor = System.Drawing.Color.DimGray;
			this.lblByFloor.Location = new System.Drawing.Point(29, 92);
			this.lblByFloor.Name = "lblByFloor";
			this.lblByFloor.Size = new System.Drawing.Size(185, 25);
			this.lblByFloor.TabIndex = 192;
			this.lblByFloor.Text = "_ByFloor";
			this.lblByFloor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblByTree.Font = new System.Drawing.Font("Arial", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblByTree.ForeColor = System.Drawing.Color.DimGray;
			this.lblByTree.Location = new System.Drawing.Point(29, 371);
			this.lblByTree.Name = "lblByTree";
			this.lblByTree.Size = new System.Drawing.Size(185, 25);
			this.lblByTree.TabIndex = 193;
			this.lblByTree.Text = "_ByTree";
			this.lblByTree.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblByTree.Visible = false;
			this.cmbFloor.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmbFloor.ForeColor = System.Drawing.Color.DimGray;
			this.cmbFloor.FormattingEnabled = true;
			this.cmbFloor.Location = new System.Drawing.Point(9, 117);
			this.cmbFloor.Name = "cmbFloor";
			this.cmbFloor.Size = new System.Drawing.Size(202, 24);
			this.cmbFloor.TabIndex = 194;
			this.cmbFloor.Tag = "_FLOOR";
			this.cmbFloor.Text = "ALL";
			this.cmbFloor.SelectedIndexChanged += new System.EventHandler(cmbFilter_SelectedIndexChanged);
			this.cmbTree.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmbTree.ForeColor = System.Drawing.Color.DimGray;
			this.cmbTree.FormattingEnabled = true;
			this.cmbTree.Location = new System.Drawing.Point(9, 398);
			this.cmbTree.Name = "cmbTree";
			this.cmbTree.Size = new System.Drawing.Size(202, 24);
			this.cmbTree.TabIndex = 195;
			this.cmbTree.Tag = "_TREE";
			this.cmbTree.Text = "ALL";
			this.cmbTree.Visible = false;
			this.cmbTree.SelectedIndexChanged += new System.EventHandler(cmbFilter_SelectedIndexChanged);
			this.lblBySensor.Font = new System.Drawing.Font("Arial", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblBySensor.ForeColor = System.Drawing.Color.DimGray;
			this.lblBySensor.Location = new System.Drawing.Point(28, 155);
			this.lblBySensor.Name = "lblBySensor";
			this.lblBySensor.Size = new System.Drawing.Size(185, 25);
			this.lblBySensor.TabIndex = 196;
			this.lblBySensor.Text = "_BySensor";
			this.lblBySensor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmbSensor.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmbSensor.ForeColor = System.Drawing.Color.DimGray;
			this.cmbSensor.FormattingEnabled = true;
			this.cmbSensor.Location = new System.Drawing.Point(8, 182);
			this.cmbSensor.Name = "cmbSensor";
			this.cmbSensor.Size = new System.Drawing.Size(202, 24);
			this.cmbSensor.TabIndex = 197;
			this.cmbSensor.Tag = "_SENSOR";
			this.cmbSensor.Text = "ALL";
			this.cmbSensor.SelectedIndexChanged += new System.EventHandler(cmbFilter_SelectedIndexChanged);
			this.lblAll.Font = new System.Drawing.Font("Arial", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblAll.ForeColor = System.Drawing.Color.DimGray;
			this.lblAll.Location = new System.Drawing.Point(28, 38);
			this.lblAll.Name = "lblAll";
			this.lblAll.Size = new System.Drawing.Size(188, 25);
			this.lblAll.TabIndex = 198;
			this.lblAll.Text = "_MostraTutti";
			this.lblAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rbAll.AutoSize = true;
			this.rbAll.BackColor = System.Drawing.Color.Transparent;
			this.rbAll.Checked = true;
			this.rbAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.Crimson;
			this.rbAll.ForeColor = System.Drawing.Color.Crimson;
			this.rbAll.Location = new System.Drawing.Point(9, 45);
			this.rbAll.Name = "rbAll";
			this.rbAll.Size = new System.Drawing.Size(14, 13);
			this.rbAll.TabIndex = 199;
			this.rbAll.TabStop = true;
			this.rbAll.Tag = "_ALL";
			this.rbAll.UseVisualStyleBackColor = false;
			this.rbAll.CheckedChanged += new System.EventHandler(rbFilter_CheckedChanged);
			this.rbFloor.AutoSize = true;
			this.rbFloor.BackColor = System.Drawing.Color.Transparent;
			this.rbFloor.FlatAppearance.CheckedBackColor = System.Drawing.Color.Crimson;
			this.rbFloor.ForeColor = System.Drawing.Color.Crimson;
			this.rbFloor.Location = new System.Drawing.Point(9, 98);
			this.rbFloor.Name = "rbFloor";
			this.rbFloor.Size = new System.Drawing.Size(14, 13);
			this.rbFloor.TabIndex = 200;
			this.rbFloor.Tag = "_FLOOR";
			this.rbFloor.UseVisualStyleBackColor = false;
			this.rbFloor.CheckedChanged += new System.EventHandler(rbFilter_CheckedChanged);
			this.rbTree.AutoSize = true;
			this.rbTree.BackColor = System.Drawing.Color.Transparent;
			this.rbTree.FlatAppearance.CheckedBackColor = System.Drawing.Color.Crimson;
			this.rbTree.ForeColor = System.Drawing.Color.Crimson;
			this.rbTree.Location = new System.Drawing.Point(9, 377);
			this.rbTree.Name = "rbTree";
			this.rbTree.Size = new System.Drawing.Size(14, 13);
			this.rbTree.TabIndex = 201;
			this.rbTree.Tag = "_TREE";
			this.rbTree.UseVisualStyleBackColor = false;
			this.rbTree.Visible = false;
			this.rbTree.CheckedChanged += new System.EventHandler(rbFilter_CheckedChanged);
			this.rbSensor.AutoSize = true;
			this.rbSensor.BackColor = System.Drawing.Color.Transparent;
			this.rbSensor.FlatAppearance.CheckedBackColor = System.Drawing.Color.Crimson;
			this.rbSensor.ForeColor = System.Drawing.Color.Crimson;
			this.rbSensor.Location = new System.Drawing.Point(8, 161);
			this.rbSensor.Name = "rbSensor";
			this.rbSensor.Size = new System.Drawing.Size(14, 13);
			this.rbSensor.TabIndex = 202;
			this.rbSensor.Tag = "_SENSOR";
			this.rbSensor.UseVisualStyleBackColor = false;
			this.rbSensor.CheckedChanged += new System.EventHandler(rbFilter_CheckedChanged);
			this.pnlLeft.Controls.Add(this.rbSensor);
			this.pnlLeft.Controls.Add(this.rbTree);
			this.pnlLeft.Controls.Add(this.rbFloor);
			this.pnlLeft.Controls.Add(this.rbAll);
			this.pnlLeft.Controls.Add(this.lblAll);
			this.pnlLeft.Controls.Add(this.cmbSensor);
			this.pnlLeft.Controls.Add(this.lblBySensor);
			this.pnlLeft.Controls.Add(this.cmbTree);
			this.pnlLeft.Controls.Add(this.cmbFloor);
			this.pnlLeft.Controls.Add(this.lblByTree);
			this.pnlLeft.Controls.Add(this.lblByFloor);
			this.pnlLeft.Controls.Add(this.panel3);
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeft.Location = new System.Drawing.Point(0, 0);
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Size = new System.Drawing.Size(220, 599);
			this.pnlLeft.TabIndex = 1;
			this.panel3.BackgroundImage = PipeStudio.Properties.Resources.splitter__settings;
			this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panel3.Controls.Add(this.label1);
			this.panel3.Location = new System.Drawing.Point(9, 10);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(205, 21);
			this.panel3.TabIndex = 241;
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label1.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.ForeColor = System.Drawing.Color.Crimson;
			this.label1.Location = new System.Drawing.Point(11, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 16);
			this.label1.TabIndex = 239;
			this.label1.Text = "_FILTER";
			this.btnMenu.BackColor = System.Drawing.Color.Transparent;
			this.btnMenu.BackgroundImage = PipeStudio.Properties.Resources.button_menu;
			this.btnMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnMenu.FlatAppearance.BorderSize = 0;
			this.btnMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMenu.Location = new System.Drawing.Point(220, 0);
			this.btnMenu.Name = "btnMenu";
			this.btnMenu.Size = new System.Drawing.Size(20, 599);
			this.btnMenu.TabIndex = 15;
			this.btnMenu.UseVisualStyleBackColor = false;
			this.btnMenu.Click += new System.EventHandler(btnMenu_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.pnlMain);
			base.Controls.Add(this.btnMenu);
			base.Controls.Add(this.pnlLeft);
			base.Name = "ucBillingList";
			base.Size = new System.Drawing.Size(1115, 599);
			base.Load += new System.EventHandler(ucBillingList_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlStat.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlLeft.ResumeLayout(false);
			this.pnlLeft.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
