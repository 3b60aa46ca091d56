using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Sauron.Moces;
using System.Xml;
using System.IO;
using System.Threading;
namespace SNMPDeviceConfigControl
{
	/// <summary>
	/// NOTE: for a polite config control to be remote, it has to extend
	/// MarshalByRefObject
	/// </summary>
	public class SNMPDeviceConfigControl : System.Windows.Forms.UserControl, IConfigControl
	{
		#region Designer Stuff

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListView listViewDevices;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private ColumnHeader DeviceObj;
		private Panel panel1;
		private Panel panel2;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader4;
		private Button removeDevLink;
		private System.ComponentModel.IContainer components;
		private ToolTip btnTip;
		private Button btnImportConfig;
		private OpenFileDialog openFileDialog1;
		// Right-click context menu and variables for MenuItem click
		private ContextMenu cmuRightClickOptions;
		private MenuItem miConfigure;
		private MenuItem miRemove;
		private ListViewItem[] selectedItem_Saved;
		private int selectedItem_Number = 0;
		private bool bMenuItemClick = false;


		#endregion Designer Stuff

		// Local variable to hold reference to Discover dialog
		private Discover lastDiscover = null;
		// Local discover dialog
		private Discover discoverDialog = null;
		// Local progress bar
		private ProgressBar progress = null;
		// Set to not display the discover complete window
		private bool bDoNotShowCompleteWindow = false;


		private IConfigControlContainer container;

		/// <summary>
		/// Variables used to hold method descriptions
		/// </summary>
		private ArrayList methods;
		private ArrayList descriptions;
		private ArrayList inParamTextBoxes;
		private Thread trd;					//thread of progress bar object
		private int discoverTime;			//maximum value for progressbar in discover
		private TimeSpan tsTimeRemaining;	//time value representation of progressbar's current value
		private IPRange range;				//IPRange object

		private Hashtable addressToSNMPDevice;

		private	String	m_sProgressBarTitle;

		private bool initialized;
		private string installPath;

		#region Constructor

		public SNMPDeviceConfigControl()
		{
			InitializeComponent();

			// Manage the list based on device address
			addressToSNMPDevice = new Hashtable();

			// Sort by column header
			lvwColumnSorter = new ListViewColumnSorter();
			this.listViewDevices.ListViewItemSorter = lvwColumnSorter;

			// Right-click context menu
			miConfigure = new MenuItem("View/Modify SNMP Configuration");
			miRemove = new MenuItem("Remove SNMP Device");
			miConfigure.Click += new System.EventHandler(this.miConfigure_Click);
			miRemove.Click += new System.EventHandler(this.miRemove_Click);
			cmuRightClickOptions = new ContextMenu(new
				MenuItem[] {miConfigure, miRemove});			

			initialized = false;
			container = null;

			methods = null;
			descriptions = null;

			inParamTextBoxes = new ArrayList();

			range = new IPRange(0,0,0,0,0,0,0,0,1000,"public",1000);

			// Local discover dialog
			discoverDialog = new Discover(range);

			// Dynamic title for multiple use of the progress bar object
			m_sProgressBarTitle = "Discovery In Progress";
		}

		#endregion Constructor

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bMenuItemClick = false;
			this.components = new System.ComponentModel.Container();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.listViewDevices = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.DeviceObj = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.removeDevLink = new System.Windows.Forms.Button();
			this.btnTip = new System.Windows.Forms.ToolTip(this.components);
			this.btnImportConfig = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(16, 32);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(192, 40);
			this.button1.TabIndex = 1;
			this.button1.Text = "&Discover SNMP Devices";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 9;
			this.label1.Text = "SNMP Device List";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(600, 24);
			this.label2.TabIndex = 10;
			this.label2.Text = "Discover SNMP Devices on the network or Import Legacy Configuration files to popu" +
				"late the SNMP Device List below.";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(312, 23);
			this.label3.TabIndex = 11;
			this.label3.Text = "Double-Click on device to View/Modify SNMP Configuration";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listViewDevices
			// 
			this.listViewDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewDevices.BackColor = System.Drawing.SystemColors.Window;
			this.listViewDevices.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewDevices.CausesValidation = false;
			this.listViewDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeader1,
																							   this.columnHeader6,
																							   this.columnHeader2,
																							   this.DeviceObj,
																							   this.columnHeader4});
			this.listViewDevices.FullRowSelect = true;
			this.listViewDevices.GridLines = true;
			this.listViewDevices.HideSelection = false;
			this.listViewDevices.Location = new System.Drawing.Point(0, 8);
			this.listViewDevices.Name = "listViewDevices";
			this.listViewDevices.Size = new System.Drawing.Size(744, 384);
			this.listViewDevices.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewDevices.TabIndex = 4;
			this.listViewDevices.Tag = "";
			this.btnTip.SetToolTip(this.listViewDevices, "SNMP Device List");
			this.listViewDevices.View = System.Windows.Forms.View.Details;
			this.listViewDevices.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDevices_KeyDown);
			this.listViewDevices.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewDevices_MouseDown);
			this.listViewDevices.DoubleClick += new System.EventHandler(this.listViewDevices_DoubleClick);
			this.listViewDevices.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewDevices_ColumnClick);
			this.listViewDevices.Enter += new System.EventHandler(this.listViewDevices_Click);
			this.listViewDevices.SelectedIndexChanged += new System.EventHandler(this.listViewDevices_Click);
			this.listViewDevices.ItemCheck +=new ItemCheckEventHandler(listViewDevices_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Device Name";
			this.columnHeader1.Width = 96;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Enabled";
			this.columnHeader6.Width = 66;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Device IP Address";
			this.columnHeader2.Width = 106;
			// 
			// DeviceObj
			// 
			this.DeviceObj.Text = "Device Object Identifier";
			this.DeviceObj.Width = 135;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Description";
			this.columnHeader4.Width = 339;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.listViewDevices);
			this.panel1.Location = new System.Drawing.Point(8, 128);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(752, 408);
			this.panel1.TabIndex = 3;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel2.Controls.Add(this.removeDevLink);
			this.panel2.Location = new System.Drawing.Point(8, 528);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(752, 56);
			this.panel2.TabIndex = 5;
			// 
			// removeDevLink
			// 
			this.removeDevLink.Enabled = false;
			this.removeDevLink.Location = new System.Drawing.Point(8, 16);
			this.removeDevLink.Name = "removeDevLink";
			this.removeDevLink.Size = new System.Drawing.Size(136, 32);
			this.removeDevLink.TabIndex = 6;
			this.removeDevLink.Text = "&Remove SNMP Device";
			this.removeDevLink.Click += new System.EventHandler(this.removeDevLink_Click);
			// 
			// btnImportConfig
			// 
			this.btnImportConfig.Location = new System.Drawing.Point(216, 32);
			this.btnImportConfig.Name = "btnImportConfig";
			this.btnImportConfig.Size = new System.Drawing.Size(192, 40);
			this.btnImportConfig.TabIndex = 12;
			this.btnImportConfig.Text = "&Import Legacy Configuration";
			this.btnTip.SetToolTip(this.btnImportConfig, "Imports server configuration file from previous server versions.");
			this.btnImportConfig.Click += new System.EventHandler(this.btnImportConfig_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "XML Configuration files|*.xml|All files|*.*";
			// 
			// SNMPDeviceConfigControl
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.btnImportConfig);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Name = "SNMPDeviceConfigControl";
			this.Size = new System.Drawing.Size(776, 592);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code
		
		#region IConfigControl Members

		/// <summary>
		/// This method gets the title to be displayed in a menu
		/// </summary>
		/// <returns></returns>
		public ArrayList GetMenuTitles()
		{
			ArrayList titles = new ArrayList();
			titles.Add("GCC1");
			return titles;
		}

		/// <summary>
		/// This method gets the list of items in a particular menu
		/// </summary>
		/// <param name="title"> title of a menu item selected by user </param>
		/// <returns> list of menu items </returns>
		public ArrayList GetMenuItems(string title)
		{
			ArrayList menus = new ArrayList();
			menus.Add("GCC2");
			return menus;
		}

		/// <summary>
		/// This method is called when a user selects an item in the menu.
		/// </summary>
		/// <param name="title"> menu title selected by user </param>
		/// <param name="item"> menu item selected by user </param>
		public void OnMenuClick(string title, string item)
		{			
		}
		
		/// <summary>
		/// This method gets the icon for the config control page
		/// </summary>
		/// <returns> A serialized image. </returns>
		public string GetIcon()
		{
			return "AAABAAIAEBAQAAAAAAAoAQAAJgAAACAgEAAAAAAA6AIAAE4BAAAoAAAAEAAAACAAAAABAAQAAAAAAMAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAgAAAgAAAAICAAIAAAACAAIAAgIAAAICAgADAwMAAAAD/AAD/AAAA//8A/wAAAP8A/wD//wAA////AAAAAAAAAAAAAH//j/j/jwAAf/+P+P+PAAB4iIiIiIgAAH93h3h3jwAAf3eHeHePAAB4iIiIiIgAAH93h3h3jwAAf3eHeHePAAB4iIiIiIgAAH93h3h3jwAAf3eHeHePAAB4iIiIgAAAAH//j/j39wAAf/+P+PdwAAB3d3d3dwAAwAEAAMABAADAAQAAwAEAAMABAADAAQAAwAEAAMABAADAAQAAwAEAAMABAADAAQAAwAEAAMADAADABwAAwA8AACgAAAAgAAAAQAAAAAEABAAAAAAAAAIAAAAAAAAAAAAAEAAAABAAAAAAAAAAAACAAACAAAAAgIAAgAAAAIAAgACAgAAAgICAAMDAwAAAAP8AAP8AAAD//wD/AAAA/wD/AP//AAD///8AAAAAAAAAAAAHd3d3d3d3cAAAAAAAAAAAd3d3d3d3d3cAAAAAAAAAAHd6qq+qqqd3AAAAAAAAAAB3qqr6+qqqdwAAAAAAAAAAd6qq+vqq/3cAAAAAAAAAAHeqqvr6r6p3AAAAAAAAAAB3+q+qr6+qdwAAAAAAAAAAd6+vqq+vqncAAAAAAAAAAHevr6qq+qp3AAAAAAAAAAB3qvqqqvqqdwAAAAAAAAAAd6qqqqqqqncAAAAAAAAAAHd6qqqqqqd3AAAAAAAAAAB3d3d3d3d3dwAAAAAAAAAAB3d3d3d3d3AAAAAAAAAAAAAAAAiAAAAAd3d3d3d3d3d3d3d3d3d3d3d3d3d3d3d3d3d3d3d3d3cAAAAIgAAAAAAAAAAAAAAAB3d3d3d3d3AAAAAAAAAAAHd3d3d3d3d3AAAAAAAAAAB3eqqvqqqndwAAAAAAAAAAd6qq+vqqqncAAAAAAAAAAHeqqvr6qv93AAAAAAAAAAB3qqr6+q+qdwAAAAAAAAAAd/qvqq+vqncAAAAAAAAAAHevr6qvr6p3AAAAAAAAAAB3r6+qqvqqdwAAAAAAAAAAd6r6qqr6qncAAAAAAAAAAHeqqqqqqqp3AAAAAAAAAAB3eqqqqqqndwAAAAAAAAAAd3d3d3d3d3cAAAAAAAAAAAd3d3d3d3dwAAAAAAAAAAD//4AB//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//+AAf///n8AAAAAAAAAAP5///+AAf//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//gAH//w==";
		}

		
		/// <summary>
		/// This method gets the description of this config control
		/// </summary>
		/// <returns> string describing the GUI </returns>
		public string GetDescription()
		{
			return "SNMP Device List";
		}
		
		/// <summary>
		/// This method gets the status bar information that this config
		/// control wants to display.
		/// </summary>
		/// <returns> string containing status bar info </returns>
		public string GetStatusBarText()
		{
			return null;
		}

		/// <summary>
		/// This method gets called by the containing window before
		/// the main form and the config control container are closed.
		/// </summary>
		/// <returns> true when it is safe to close; false when not </returns>
		public bool CanClose()
		{
			return true;
		}

		
		/// <summary>
		/// This method asks the control to start initializing itself.
		/// </summary>
		public void Start()
		{
			/* we use RPC to call a remote method. The in/out parameters
			 * are serialized, and then sent across appdomain/process boundaries
			 * (so pointers cannot be used).
			 *
			 * The remote call can fail if the containing process is not yet ready
			 * to accept remote messages, or if something goes wrong during the remote
			 * call. So you need to call it within a try-catch block, and clean
			 * up when an exception is thrown by the method.
			 */
						
			try 
			{
				// The remote call can fail before the container is ready; the catch blocks below
				// report it without marking the control initialized, so a later Start retries the
				// first load.
				container.RPCGetMethods (ref methods, ref descriptions);

				if ( initialized == false){
					// The first load reads the data file and then saves it straight back through
					// Apply_Click, so the server gets the filtered list as soon as the page opens.
					Refresh_Click (this, EventArgs.Empty);
					initialized = true;
				}
			}
			catch (System.Net.Sockets.SocketException )
			{
				MessageBox.Show ("The system cannot contact the SNMP Server, \n a restart of the FentenixOPC Server for SNMP Devices may be necessary.", "SNMP Communications Failure");
			}
			catch (System.Exception e)
			{
				MessageBox.Show ( "An error occurred while getting the list of available methods. " +e.Message , "SNMP Device List" );
			}
		}

		/// <summary>
		/// This method asks the control to stop itself.
		/// This method is called before the containing thread kills this thread.
		/// </summary>
		public void Stop()
		{
		}

		
		/// <summary>
		/// This method passes in the config container where this config control is
		/// contained in.
		/// </summary>
		public IConfigControlContainer ConfigControlContainer
		{
			get
			{
				return container;
			}

			set
			{
				container = value;
			}
		}

		#endregion

		
		private void Refresh_Click(object sender, System.EventArgs e)
		{
			// Wait Cursor for Long running actions
			this.Cursor = Cursors.WaitCursor;

			// Disable remove button to prevent possible null reference
			removeDevLink.Enabled = false;		
		
			// ReadOptions clears both the device table and the list view before rebuilding them,
			// so whatever was shown before is replaced by the file's contents.
			ReadOptions();
			listViewDevices.Refresh();

			this.Refresh();
			removeDevLink.Enabled = true;

			// End wait cursor for long running actions
			this.Cursor = Cursors.Default;
			// Every refresh ends in a save, so any change ReadOptions makes while loading, such as
			// dropped MIB paths or the default MIB, is written back to disk.
			Apply_Click(this, System.EventArgs.Empty);
		}

		// Uses SNMPDevice objects to hold the list of known devices
		private void ReadOptions()
		{
			try
			{
				// retrieve the install path
				getInstallpath();


				string path = installPath + "\\SNMP.dat";
				if (!File.Exists(path))
				{
					
					MessageBox.Show("Error retrieving SNMP.dat file");
					return ;
				}
			

				string sDeviceEnabled;

				XmlDocument Doc = new XmlDocument();
				Doc.Load(path);

				// The root element is taken as the first child, so the file must not start with an
				// XML declaration or a comment; otherwise the wrong node becomes the root.
				XmlNode Root = Doc.FirstChild;

				addressToSNMPDevice.Clear();
				listViewDevices.Items.Clear();

				// The "//" query searches the whole document, so SNMPDevice elements are found at
				// any depth, not only directly under the root.
				XmlNodeList deviceList = Root.SelectNodes("//SNMPDevice");
				foreach ( XmlNode DevNode in deviceList)
				{
					try
					{
						XmlNamedNodeMap Atts = DevNode.Attributes;

						// Each attribute is required: a missing one gives a null node, and the catch
						// below leaves this device out with a message.
						string DeviceName  = Atts.GetNamedItem("DeviceName").Value;
						string DeviceIP  = Atts.GetNamedItem("Address").Value;
						int DevicePort  = Convert.ToInt32(Atts.GetNamedItem("DevicePort").Value);
						int CommTimeOut = Convert.ToInt32(Atts.GetNamedItem("CommTimeOut").Value);
						int PingRate = Convert.ToInt32(Atts.GetNamedItem("PingRate").Value);
						int CommRetries = Convert.ToInt32(Atts.GetNamedItem("CommRetries").Value);
						string Community = Atts.GetNamedItem("Community").Value;
						string MIB = Atts.GetNamedItem("MIB").Value;
						string MIBFilter = Atts.GetNamedItem("MIBFilter").Value;
						int MaxItemsPerMsg = Convert.ToInt32(Atts.GetNamedItem("MaxItemsPerMsg").Value);
						int Listen = Convert.ToInt32(Atts.GetNamedItem("Listen").Value);
						int ReadOnly = Convert.ToInt32(Atts.GetNamedItem("ReadOnly").Value);
						int WriteOnly = Convert.ToInt32(Atts.GetNamedItem("WriteOnly").Value);
						int ReadWrite = Convert.ToInt32(Atts.GetNamedItem("ReadWrite").Value);
						int Notify = Convert.ToInt32(Atts.GetNamedItem("Notify").Value);
						int Deprecated = Convert.ToInt32(Atts.GetNamedItem("Deprecated").Value);
						int Obsolete = Convert.ToInt32(Atts.GetNamedItem("Obsolete").Value);

						String SNMPVersion = Atts.GetNamedItem("SNMPVersion").Value;
						string DeviceObj = Atts.GetNamedItem("DeviceObj").Value;
						string DeviceType = Atts.GetNamedItem("DeviceType").Value;
						string Description = Atts.GetNamedItem("Description").Value;
						int Configured = Convert.ToInt32(Atts.GetNamedItem("Configured").Value);
						// -1 is the enabled value here, matching the true value of the older boolean
						// format; any other number counts as disabled.
						if (Configured == -1)
						{
							sDeviceEnabled = "Yes";
							Configured = -1;
						}
						else
							sDeviceEnabled = "No";
						int Dirty = -1;
				
						//if the mib field in the configuration is empty, fall back to the default path
						if( MIB == "" )
						{
							MIB = @"C:\Program Files\fentenix\opc\snmp\Devices\GENERIC_MIB-II";
							Configured = -1;
							sDeviceEnabled = "Enabled";
						}
						// keep only the mib paths that exist
						else
						{
							string col = MIB;
							int cnt = 0;
							int validcnt = 0;
							string newMIB = "";

							// Paths may be separated by commas or line breaks; a "\r\n" pair leaves an
							// empty entry between the two characters, which the length checks below
							// skip.
							string[] split = col.Split(new Char[] {',', '\r', '\n'});

							foreach (string s in split)
							{
								// The first pass counts the paths that exist so the second pass knows
								// which kept path is the last one and leaves it without a trailing
								// line break.
								if( File.Exists(s) &&  s.Length > 0)
									validcnt++;
							}

							foreach (string s in split)
							{
								if( File.Exists(s) )
								{
									// For example, with three existing paths (validcnt 3), the first
									// two get "\r\n" and the third is appended bare, giving
									// "a\r\nb\r\nc".
									if (  cnt < validcnt-1 )
									{
										newMIB += s + "\r\n";
									}
									else if ( cnt == validcnt-1 )
									{
										newMIB += s;
									}

									cnt++;
								}
								else if ( s.Length != 0)
									MessageBox.Show(s + "file doesnt exit!");
							}

							MIB = newMIB;
						}
					

						SNMPDevice device = new SNMPDevice(
							DeviceName, DeviceIP, DevicePort, CommTimeOut, PingRate, CommRetries,
							Community, MIB, MIBFilter, MaxItemsPerMsg, Listen, ReadOnly, WriteOnly,
							ReadWrite, Notify, Deprecated, Obsolete, SNMPVersion, DeviceType, Description,
							Configured, DeviceObj, Dirty);

						// The device address is the key; only the first device seen at an address is
						// added, and only if it has a non-empty object identifier.
						if( addressToSNMPDevice[device.Address] == null )
						{
							// Only add new devices to the list once we have a valid device object
							if ( device.DeviceObj.Length != 0 ) 
							{
								addressToSNMPDevice[device.Address] = device;
							}
						}
						else
						{
							// A later entry at an address already in the table does not replace the
							// first; it only updates the object identifier and fills an empty
							// description.
							SNMPDevice dev = (SNMPDevice)addressToSNMPDevice[device.Address];

							dev.DeviceObj = device.DeviceObj;
							if (dev.Description.Length == 0)
								dev.Description = device.Description;
						}					
					}
					catch (Exception error)
					{
						// An entry that cannot be read is left out; the entries after it still load.
						MessageBox.Show("Could not read a device in SNMP.dat, so it is left out: " + error.Message + "\n" + DevNode.OuterXml);
					}
				}

				//populate list view of device
				foreach (SNMPDevice dev in addressToSNMPDevice.Values)
				{					
					ListViewItem item = listViewDevices.Items.Add(dev.DeviceName);
					int count = listViewDevices.Items.IndexOf(item);					

					// display Enabled as yes 
					if( dev.Configured == -1) 
					{
						sDeviceEnabled = "Yes";
						dev.Configured = -1;
						dev.Dirty = -1;
					}
					else//display Enabled as No
						sDeviceEnabled = "No";
						
					// The columns must be added in header order (Enabled, address, object
					// identifier, description); other handlers read the address from column 2.
					listViewDevices.Items[count].SubItems.Add(sDeviceEnabled);
					listViewDevices.Items[count].SubItems.Add(dev.Address);
					listViewDevices.Items[count].SubItems.Add(dev.DeviceObj);
					listViewDevices.Items[count].SubItems.Add(dev.Description);

					item.Selected = false;
				}
				
			}
			catch (Exception)
			{
				//ignore error reading in configuration
			}
		}//end ReadOptions

		private void getInstallpath()
		{
			try
			{
				ArrayList paramOut = new ArrayList();
				ArrayList inParams = new ArrayList();

				inParams.Clear();
				paramOut.Clear();

				// Obtain the installation path of the Server by obtaining the configuration.
				container.RPCCall("GetConfig", inParams, ref paramOut);
			
				// The reply's first value is an XML string whose root element has an InstallPath
				// attribute; on any failure installPath keeps its earlier value, and stays null on
				// the first call, in which case nothing is saved.
				string str = (string)paramOut[0];
				XmlDocument Doc = new XmlDocument();
				Doc.LoadXml(str);
				XmlNode Root = Doc.FirstChild;
				installPath = Root.Attributes.GetNamedItem("InstallPath").Value;
			}
			catch{
				// Error thrown when the configuration fails
				MessageBox.Show(this,"Error while obtaining configuration", "Error");
			}
		}

		private void Apply_Click(object sender, EventArgs e)
		{
			// Wait Cursor for Long running actions
			this.Cursor = Cursors.WaitCursor;

			// Disable remove button to prevent possible null reference
			removeDevLink.Enabled = false;
		
			try 
			{
				SaveConfig();
			}
			catch( Exception error) 
			{
				// Change cursor back to normal if error.
				this.Cursor = Cursors.Default;

				// An empty message means the error is not shown; the cursor is still reset below.
				if( error.Message != "")
					MessageBox.Show ( this, error.Message + "\nPlease click the Apply button to try again.", "Could not Apply Configuration", 
						MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			// Change cursor back to normal.
			this.Cursor = Cursors.Default;
		}//end Apply_Click

		// Uses SNMPDevice objects to hold the list of known devices
		private void SaveConfig() 
		{
			// Without the install path the file would go to the drive root.
			if (installPath == null)
				throw new Exception("The SNMP server's install folder is not known.");

			// Make sure file exists before trying to update it
			string filePath = ( installPath + "\\SNMP.dat" );
			// The file is created empty if it is missing, so later reads find it even before
			// anything is written.
			if (!System.IO.File.Exists( filePath ))
				System.IO.File.Create( filePath ).Close();

			try 
			{				
				ArrayList paramOut = new ArrayList();
				ArrayList inParams = new ArrayList();

				// WriteOptions writes the device list to the data file directly; the SetConfig
				// call below sends only an empty root element, not the device list.
				WriteOptions();

				XmlDocument Doc = new XmlDocument();
				Doc.LoadXml("<SNMP/>");


				paramOut.Clear();
				inParams.Clear();
				inParams.Add(Doc.OuterXml);

				container.RPCCall ( "SetConfig", inParams, ref paramOut );
			}
			catch( Exception error) 
			{
				MessageBox.Show ( error.StackTrace + "\nPlease click the Apply button to try again.", "Error while Applying Configuration");					
				
			}
		}//end SaveConfig

		// Uses SNMPDevice objects to hold the list of known devices
		private void WriteOptions()
		{
			string path = installPath + "\\SNMP.dat";
			XmlDocument Doc = new XmlDocument();

			// The document is rebuilt from scratch, so any device not in addressToSNMPDevice is
			// dropped from the file on save.
			Doc.LoadXml("<SNMP/>");
			XmlNode Root = Doc.FirstChild;

				// Enter links into xml data
				XmlNode DevElement;
				foreach (SNMPDevice dev in addressToSNMPDevice.Values)
				{
					DevElement = Doc.CreateElement("SNMPDevice");
					DevElement.Attributes.Append(Doc.CreateAttribute("DeviceType"));
					DevElement.Attributes.GetNamedItem("DeviceType").Value = dev.DeviceType;
					DevElement.Attributes.Append(Doc.CreateAttribute("Description"));
					DevElement.Attributes.GetNamedItem("Description").Value = dev.Description;
					DevElement.Attributes.Append(Doc.CreateAttribute("SNMPVersion"));
					DevElement.Attributes.GetNamedItem("SNMPVersion").Value = dev.SNMPVersion;
					DevElement.Attributes.Append(Doc.CreateAttribute("DeviceObj"));
					DevElement.Attributes.GetNamedItem("DeviceObj").Value = dev.DeviceObj;
					DevElement.Attributes.Append(Doc.CreateAttribute("DeviceName"));
					DevElement.Attributes.GetNamedItem("DeviceName").Value = dev.DeviceName;
					DevElement.Attributes.Append(Doc.CreateAttribute("Address"));
					// These attribute names must match the ones ReadOptions reads, or a device
					// written here cannot be loaded again.
					DevElement.Attributes.GetNamedItem("Address").Value = dev.Address;
					DevElement.Attributes.Append(Doc.CreateAttribute("DevicePort"));
					DevElement.Attributes.GetNamedItem("DevicePort").Value = dev.DevicePort.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("CommTimeOut"));
					DevElement.Attributes.GetNamedItem("CommTimeOut").Value = dev.CommTimeOut.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("PingRate"));
					DevElement.Attributes.GetNamedItem("PingRate").Value = dev.PingRate.ToString();
					// Dirty is written here but ReadOptions does not read it back; every loaded
					// device starts with Dirty set to -1.
					DevElement.Attributes.Append(Doc.CreateAttribute("Dirty"));
					DevElement.Attributes.GetNamedItem("Dirty").Value = dev.Dirty.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("CommRetries"));
					DevElement.Attributes.GetNamedItem("CommRetries").Value = dev.CommRetries.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("Community"));
					DevElement.Attributes.GetNamedItem("Community").Value = dev.Community;
					DevElement.Attributes.Append(Doc.CreateAttribute("MIB"));
					DevElement.Attributes.GetNamedItem("MIB").Value = dev.MIB;
					DevElement.Attributes.Append(Doc.CreateAttribute("MIBFilter"));
					DevElement.Attributes.GetNamedItem("MIBFilter").Value = dev.MIBFilter;
					DevElement.Attributes.Append(Doc.CreateAttribute("MaxItemsPerMsg"));
					DevElement.Attributes.GetNamedItem("MaxItemsPerMsg").Value = dev.MaxItemsPerMsg.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("Listen"));
					DevElement.Attributes.GetNamedItem("Listen").Value = dev.Listen.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("ReadOnly"));
					DevElement.Attributes.GetNamedItem("ReadOnly").Value = dev.ReadOnly.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("WriteOnly"));
					DevElement.Attributes.GetNamedItem("WriteOnly").Value = dev.WriteOnly.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("ReadWrite"));
					DevElement.Attributes.GetNamedItem("ReadWrite").Value = dev.ReadWrite.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("Notify"));
					DevElement.Attributes.GetNamedItem("Notify").Value = dev.Notify.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("Deprecated"));
					DevElement.Attributes.GetNamedItem("Deprecated").Value = dev.Deprecated.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("Obsolete"));
					DevElement.Attributes.GetNamedItem("Obsolete").Value = dev.Obsolete.ToString();
					DevElement.Attributes.Append(Doc.CreateAttribute("Configured"));
					DevElement.Attributes.GetNamedItem("Configured").Value = dev.Configured.ToString();

					Root.AppendChild(DevElement);		
		
				}//end foreach
				Doc.Save(path);			
		}//end WriteOptions

		// Opens the configuration dialog for the selected device
		private void listViewDevices_DoubleClick (object sender, System.EventArgs e)
		{
			string DevEnabled = "";
			ListViewItem item = null;
			// With nothing selected, the focused item is used; otherwise the selection saved by
			// the last mouse-down is used, so a double-click acts on what was selected when the
			// mouse was pressed.
			if ( listViewDevices.SelectedItems.Count == 0 && listViewDevices.FocusedItem != null)
				item = listViewDevices.FocusedItem;
			else
				item = selectedItem_Saved[0];
			if (item != null)
			{
				// Column 2 holds the device address, which is the key into addressToSNMPDevice.
				SNMPDevice link = (SNMPDevice)addressToSNMPDevice[item.SubItems[2].Text];
				// The dialog writes its values into link on OK, so this copy is put back on Cancel,
				// which drops the values of a refused name too.
				SNMPDevice unchanged = new SNMPDevice(link.DeviceName, link.Address, link.DevicePort, link.CommTimeOut, link.PingRate,
					link.CommRetries, link.Community, link.MIB, link.MIBFilter, link.MaxItemsPerMsg, link.Listen, link.ReadOnly,
					link.WriteOnly, link.ReadWrite, link.Notify, link.Deprecated, link.Obsolete, link.SNMPVersion, link.DeviceType,
					link.Description, link.Configured, link.DeviceObj, link.Dirty);

				// The dialog opens again after a duplicate-name error so the user can choose
				// another name; Cancel leaves the loop.
				while ( true )
				{
					bool DuplicateDevName = false;

					SNMPDevLinkConfigControl ccform = new SNMPDevLinkConfigControl( link, installPath);
					if (ccform.ShowDialog(this) == DialogResult.OK)			
					{	
						// verify device name uniqueness
						foreach (SNMPDevice foundDev in addressToSNMPDevice.Values)
						{
							// The name is compared against the other devices only; the device's
							// own entry, matched by address, is skipped.
							if ( (foundDev.DeviceName == link.DeviceName)
								&& (foundDev.Address != item.SubItems[2].Text) )
							{
								MessageBox.Show("Device Name already exists");
								DuplicateDevName = true;
								break;
							}
						}

						if (DuplicateDevName == false)
						{
							int count = listViewDevices.Items.IndexOf(item);
							// Clearing the sub-items also clears the first column, so the name is
							// set again before the other columns are added back in header order.
							listViewDevices.Items[count].SubItems.Clear();
							listViewDevices.Items[count].Text = link.DeviceName;
							if( link.Configured == -1) DevEnabled = "Yes";
							else DevEnabled = "No";
							listViewDevices.Items[count].SubItems.Add(DevEnabled);
							listViewDevices.Items[count].SubItems.Add(link.Address);
							listViewDevices.Items[count].SubItems.Add(link.DeviceObj);
							listViewDevices.Items[count].SubItems.Add(link.Description);

							link.Dirty = -1;

							// Each accepted edit is saved straight away.
							Apply_Click (this, EventArgs.Empty);
							break;
						}
					}
					else 
					{
						addressToSNMPDevice[item.SubItems[2].Text] = unchanged;
						break;
					}
				}
			}
		}//end listViewDevices_DoubleClick

		private void removeDevLink_Click(object sender, EventArgs e)
		{
			
			removeDevLink.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
			
			ListViewItem item = null;
			// Both this array and the saved selection hold at least 500 items, and more when more
			// devices are selected.
			ListViewItem[] itemsToRemove = new ListViewItem[Math.Max(500, listViewDevices.SelectedItems.Count)];			
			string name = "";
			int count=0;
			if ( listViewDevices.SelectedItems.Count == 0 && listViewDevices.FocusedItem != null)
			{
				item = listViewDevices.FocusedItem;
				itemsToRemove[0] = item;
				name = item.Text + "  ";
				count = 1;
			} 
			else 
			{
				// Change behavior depending on whether the context menu was used.
				if( selectedItem_Number == 0 || !bMenuItemClick)
				{
					for (int c = 0; c < listViewDevices.SelectedItems.Count; c++)
					{
						itemsToRemove[c] = listViewDevices.SelectedItems[c];							
						name = name + itemsToRemove[c].Text + "  ";					
					}
					count = listViewDevices.SelectedItems.Count;
						
				}
				else
				{
					foreach( ListViewItem item_Saved in selectedItem_Saved)
					{
						name = name + item_Saved.Text + " ";
						count++;
						// Only the first selectedItem_Number entries are filled, so the loop stops
						// there instead of reaching the unused null slots.
						if (count >= selectedItem_Number)
						{
							break;
						}
					}
				}											
			}

			Remove remove = new Remove(name);
			if (remove.ShowDialog(this) == DialogResult.OK)			
			{	
					for ( int i = 0; i < count; i++ )
					{		
						if ( selectedItem_Number == 0 || !bMenuItemClick)
						{
							string address = itemsToRemove[i].SubItems[2].Text;
							addressToSNMPDevice.Remove(address);
							itemsToRemove[i].Remove();
						}						 
						else
						{								
							string address = selectedItem_Saved[i].SubItems[2].Text;
							addressToSNMPDevice.Remove(address);
							selectedItem_Saved[i].Remove();							
						}
					}
				Apply_Click (this, EventArgs.Empty);
				}
				else
				{
					// On cancel the button is enabled again; on OK it stays disabled until the
					// selection changes.
					removeDevLink.Enabled = true;
				}
			this.Cursor = Cursors.Default;
		}//end removeDevLink_Click

		private void listViewDevices_Click(object sender, System.EventArgs e)
		{
			if (listViewDevices.SelectedItems.Count > 0)
				removeDevLink.Enabled = true;
			else
				removeDevLink.Enabled =false;
			listViewDevices.Refresh();
			this.Refresh();
		}//end listViewDevices_Click

		/// <summary>
		/// This runs on its own thread and blocks in ShowDialog; Cancel asks the server to stop
		/// discovery with the CancelDiscovery call.
		/// </summary>
		private void ThreadTask()
		{
			progress = new ProgressBar( discoverTime, tsTimeRemaining, m_sProgressBarTitle );
			if(progress.ShowDialog(this) == DialogResult.Cancel)
			{
				ArrayList Params = new ArrayList();
				ArrayList Param = new ArrayList();

				MessageBox.Show(this, "Discovery Cancelled"); // flags the server to stop discovery
				container.RPCCall( "CancelDiscovery", Params, ref Param );

				Params.Clear();
				Param.Clear();
			}
		}

		// Uses SNMPDevice objects to hold the list of known devices
		private void button1_Click(object sender, System.EventArgs e)
		{
			removeDevLink.Enabled = false;
				
			if(discoverDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Store local reference so we know what the range was when we are done
				lastDiscover = discoverDialog;

				try
				{
					ArrayList paramOut = new ArrayList();
					ArrayList inParams = new ArrayList();

					XmlDataDocument Doc = new XmlDataDocument();
					Doc.LoadXml("<SNMP/>");

					ControlsToXML(range, Doc, inParams);

					this.Cursor = Cursors.WaitCursor;
													
					// calculate the total time it will take to discover devices: the
					// discovery timeout multiplied by the total number of points in the range.
					int discoverTimeInMilliSec = discoverDialog.iNumberOfDevices * discoverDialog.rangePointer.CommTimeout;
					// Integer division drops any part of a second before the TimeSpan is built.
					tsTimeRemaining = TimeSpan.FromSeconds(discoverTimeInMilliSec/ 1000);
					discoverTime = discoverDialog.iNumberOfDevices;

					m_sProgressBarTitle = "Discovery In Progress";

					trd = new Thread( new ThreadStart( ThreadTask ) );
					trd.IsBackground = true;
					// The window two levels up is hidden while the progress dialog is shown, and
					// shown again on both the success and the error path below.
					this.ParentForm.ParentForm.Hide();

					// Routines to correctly interact with progress bar thread
					trd.Start();
					while ( !trd.IsAlive ) ;

					container.RPCCall ( "Discover", inParams, ref paramOut );

					inParams.Clear();
					paramOut.Clear();

					container.RPCCall( "GetDiscoveryProgress", inParams, ref paramOut );

					// The server reports progress as a count of addresses done, returned as a
					// string; polling stops when it reaches the range size or when the user closes
					// the progress dialog.
					while( trd.IsAlive  &&  Convert.ToInt32((string)paramOut[0]) < discoverDialog.iNumberOfDevices )
					{
						Thread.Sleep( 1000 );

						if( progress != null )
							progress.SetValue( Convert.ToInt32(paramOut[0]));
						
						inParams.Clear();
						paramOut.Clear();

						container.RPCCall( "GetDiscoveryProgress", inParams, ref paramOut );
					}

					inParams.Clear();
					paramOut.Clear();

					// If the dialog is still open, the bar is filled and the dialog closed, with a
					// one-second pause so the full bar is visible.
					if( trd.IsAlive )
					{
						progress.SetValue( discoverDialog.iNumberOfDevices );
						Thread.Sleep(1000);
						progress.Complete();
					}

					try 
					{
						// The thread gets 3 seconds to exit before it is aborted.
						if ( !trd.Join( 3000 ) )
							trd.Abort();
					}
					catch ( ThreadAbortException ex)
					{
						MessageBox.Show( this, ex.Message + "\nProgress thread aborted.", "Warning" );
					}

					this.ParentForm.ParentForm.Show();

					// The server writes the devices it finds to the data file, so reloading the
					// file brings them into the list.
					Refresh_Click (this, EventArgs.Empty);

					// Determines whether to show the complete dialog
					if( bDoNotShowCompleteWindow == false )
					{
						DiscoverCompleteDialog DiscoverCompleteInfo = new DiscoverCompleteDialog();
						DiscoverCompleteInfo.ShowDialog(this);
						bDoNotShowCompleteWindow = DiscoverCompleteInfo.DoNotShow();
					}
				}
				catch(Exception ex) 
				{
					MessageBox.Show ( ex.Message + "\nPlease click the OK button to try again.", "Error While Applying Configuration");					
				
					if(trd.IsAlive)
						trd.Abort();

					this.ParentForm.ParentForm.Show();	
				}
			}
		
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The attribute names set here, such as StartOctet1 to EndOctet4, Timeout and Community,
		/// are what the Discover call reads. inParams must be empty on entry: the first Add puts
		/// the XML at index 0, and each step after that overwrites index 0 with the fuller XML.
		/// </summary>
		private void ControlsToXML(IPRange rangeInfo, XmlDataDocument Doc, ArrayList inParams)
		{
			XmlAttribute att;

			// update the attributes
			att = Doc.CreateAttribute("StartOctet1");
			att.Value = rangeInfo.StartOctet1.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams.Add(Doc.OuterXml);

			att = Doc.CreateAttribute("StartOctet2");
			att.Value = rangeInfo.StartOctet2.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("StartOctet3");
			att.Value = rangeInfo.StartOctet3.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("StartOctet4");
			att.Value = rangeInfo.StartOctet4.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("EndOctet1");
			att.Value = rangeInfo.EndOctet1.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("EndOctet2");
			att.Value = rangeInfo.EndOctet2.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("EndOctet3");
			att.Value = rangeInfo.EndOctet3.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("EndOctet4");
			att.Value = rangeInfo.EndOctet4.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("Timeout");
			att.Value = rangeInfo.CommTimeout.ToString();
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;

			att = Doc.CreateAttribute("Community");
			att.Value = rangeInfo.Community;
			Doc.FirstChild.Attributes.Append(att);
			inParams[0] = Doc.OuterXml;
		}//end ControlsToXML

		#region Sort by column header

		private ListViewColumnSorter lvwColumnSorter;

		private void listViewDevices_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			this.ColumnSort(e.Column);
		}

		private void ColumnSort( int column )
		{
			// Determine if clicked column is already the column that is being sorted.
			if ( column == lvwColumnSorter.SortColumn )
			{
				// Reverse the current sort direction for this column.
				if (lvwColumnSorter.Order == SortOrder.Ascending)
				{
					lvwColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			listViewDevices.Sort();

			this.listViewDevices.Refresh();
		}
		#endregion

		// Right-click context menu
		private void listViewDevices_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			int c = 0;			
				// The selection is saved on every mouse-down, not only right clicks, because the
				// context menu and double-click handlers read from this array.
				selectedItem_Saved = new ListViewItem[Math.Max(500, listViewDevices.SelectedItems.Count)];
				selectedItem_Saved.Initialize();
				selectedItem_Number = 0;

				foreach (ListViewItem item in listViewDevices.SelectedItems)
				{					
					selectedItem_Saved[c] = item;
					c++;
				}
				selectedItem_Number = c;
			if(e.Button == MouseButtons.Right && listViewDevices.SelectedItems.Count ==1)
			{
				miConfigure.Enabled = true;
				miRemove.Enabled = true;
				cmuRightClickOptions.Show ( this.listViewDevices, new Point(e.X, e.Y)  );
			}
			else if (e.Button == MouseButtons.Right && listViewDevices.SelectedItems.Count > 1)
			{
				miRemove.Enabled = true;
				miConfigure.Enabled = false;
				cmuRightClickOptions.Show ( this.listViewDevices, new Point(e.X, e.Y)  );
			}
		}

		
		private void miConfigure_Click(object sender, System.EventArgs e)
		{
			listViewDevices_DoubleClick ( sender, e );


		}//miConfigure_Click

		private void miRemove_Click(object sender, System.EventArgs e)
		{
			// The flag tells removeDevLink_Click to use the saved selection; it is cleared after
			// the call returns.
			bMenuItemClick = true;
			removeDevLink_Click(sender, e);
			bMenuItemClick = false;
		}//miRemove_Click

		private void listViewDevices_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Delete )
				removeDevLink_Click(sender, new EventArgs());			
		}

		private void btnImportConfig_Click(object sender, System.EventArgs e)
		{
			// The import function is a long running operation.
			this.Cursor = Cursors.WaitCursor;

			string path = "";
			ArrayList progressInParams = new ArrayList();
			ArrayList progressOutParams = new ArrayList();
			ArrayList inParam = new ArrayList();

			ArrayList outParams = new ArrayList();
			
			if ( DialogResult.OK == openFileDialog1.ShowDialog(this) )
			{
				path = openFileDialog1.FileName;
				if (File.Exists(path))
				{
					try
					{
						XmlDocument xmlConfig = new XmlDocument();
						xmlConfig.Load(path);

						XmlNode devLinkRoot = xmlConfig.FirstChild;

						// Get all devices so the progress bar is accurate
						XmlNodeList devLinks = devLinkRoot.SelectNodes("//CSnmpDevLink");
						// The progress estimate assumes 500 ms per device; for example 10 devices
						// gives 5 seconds.
						int discoveryTimeInMillisec = devLinks.Count * 500;
						tsTimeRemaining = TimeSpan.FromSeconds(discoveryTimeInMillisec / 1000);
						discoverTime = devLinks.Count;

						int progressCount = 0;

						m_sProgressBarTitle = "Import In Progress";

						trd = new Thread( new ThreadStart( ThreadTask ) );
						trd.IsBackground = true;
						this.ParentForm.ParentForm.Hide();

						// Routines to correctly interact with progress bar thread
						trd.Start();
						while ( !trd.IsAlive ) ;

						foreach( XmlNode devLink in devLinks)
						{
							// The progress thread ends when the user cancels the import.
							if ( !trd.IsAlive )
								break;

							string Community="";
							string devMIB="";
							string devMIBFilter="";
							string description = "";
							string Address="";
							int Port;
							int Timeout;
							int Ping;
							int Retries;
							string Name = "";
							int MaxItemsPerMsg;
							int Listen;
							int ReadOnly;
							int WriteOnly;
							int ReadWrite;
							int Notify;
							int Deprecated;
							int Obsolete;

							// Parses the attributes of a field
							try
							{
								// A missing attribute gives a null node and throws
								// NullReferenceException, not FormatException; the outer catch
								// then ends the whole import with a message.
								Port = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("devPort").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid port value" );
								Port = 0;
							}
							try
							{
								Timeout = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("commTimeOut").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid timeout value" );
								Timeout = 500;
							}
							try
							{
								Ping = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("pingRate").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid ping value" );
								Ping = 1;
							}
							try
							{
								Retries = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("commRetries").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid communication retries value" );
								Retries = 0;
							}
							try
							{
								MaxItemsPerMsg = Convert.ToInt32(  devLink.Attributes.GetNamedItem("maxItemsPerMsg").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid max items per message value" );
								MaxItemsPerMsg = 25;
							}
							try
							{
								Listen = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("listen").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid listen value" );
								Listen = 0;
							}
							try
							{
								ReadOnly = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("readOnly").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid read value" );
								ReadOnly = 0;
							}
							try
							{
								WriteOnly = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("writeOnly").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid write value" );
								WriteOnly = 0;
							}
							try
							{
								ReadWrite = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("readWrite").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid read/write value" );
								ReadWrite = 0;
							}
							try
							{
								Notify = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("notify").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid notify value" );
								Notify = 0;
							}
							try
							{
								Deprecated = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("deprecated").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid deprecated value" );
								Deprecated = 0;
							}
							try
							{
								Obsolete = Convert.ToInt32 (  devLink.Attributes.GetNamedItem("obsolete").Value);
							}
							catch ( System.FormatException )
							{
								MessageBox.Show(this, "Invalid obsolete value" );
								Obsolete = 0;
							}

							if (devLink.Attributes.GetNamedItem("name") != null)
								Name = devLink.Attributes.GetNamedItem("name").Value;

							if (devLink.Attributes.GetNamedItem("devAddr") != null)
								Address = devLink.Attributes.GetNamedItem("devAddr").Value;

							if (devLink.Attributes.GetNamedItem("community") != null)
								Community = devLink.Attributes.GetNamedItem("community").Value;

							if (devLink.Attributes.GetNamedItem("devMIB") != null)
								devMIB = devLink.Attributes.GetNamedItem("devMIB").Value;

							if (devLink.Attributes.GetNamedItem("devMIBFilter") != null)
								devMIBFilter = devLink.Attributes.GetNamedItem("devMIBFilter").Value;

							if (devLink.Attributes.GetNamedItem("description") != null)
								description = devLink.Attributes.GetNamedItem("description").Value;

							// Create temp range for use w/ existing method
							IPRange RangeInfo = new IPRange(Address, Address, Timeout, Community, 1000);
							XmlDataDocument LocalDoc = new XmlDataDocument();
							LocalDoc.LoadXml("<SNMP/>");
							ControlsToXML( RangeInfo, LocalDoc, inParam);

							//Determine if desired devices already exists
							SNMPDevice theDevice = (SNMPDevice)addressToSNMPDevice[Address];
							// Answering No skips the device, and its progress step is not counted.
							if (theDevice != null &&
								MessageBox.Show("SNMP device at address [" + Address
								+ "] already exist. Do you want to overwrite the device configuration with the imported values?", 
								"Configuration Exist", MessageBoxButtons.YesNo) == DialogResult.No)
							{
								continue;
							}

							container.RPCCall ( "Discover", inParam, ref outParams );
							container.RPCCall( "GetDiscoveryProgress", progressInParams, ref progressOutParams );
							
							// This polls with no pause until the server reports at least one
							// address done.
							while ( Convert.ToInt32((string)progressOutParams[0]) < 1 )
							{
								progressInParams.Clear();
								progressOutParams.Clear();
								container.RPCCall( "GetDiscoveryProgress", progressInParams, ref progressOutParams );
							}//end while

							// The reload picks up the device the server found; if there is none at
							// this address, the import of this entry is reported as failed.
							Refresh_Click (sender, EventArgs.Empty);

							theDevice = (SNMPDevice)addressToSNMPDevice[Address];
							if (theDevice == null)
							{
								MessageBox.Show ( this, "Failed to import SNMP device at address [" + Address 
									+ "].  Please make sure the device is reachable and configurable.");
								continue;
							}
							
								theDevice.DeviceName = Name;
								theDevice.DevicePort = Port;
								theDevice.CommTimeOut = Timeout;
								theDevice.PingRate = Ping;
								theDevice.CommRetries = Retries;
								theDevice.Community = Community;
								theDevice.MIB = devMIB;
								theDevice.MIBFilter = devMIBFilter;
								theDevice.MaxItemsPerMsg = MaxItemsPerMsg;
								theDevice.Listen = Listen;
								theDevice.ReadOnly = ReadOnly;
								theDevice.WriteOnly = WriteOnly;
								theDevice.ReadWrite = ReadWrite;
								theDevice.Notify = Notify;
								theDevice.Deprecated = Deprecated;
								theDevice.Obsolete = Obsolete;

								if (description.Length != 0)
									theDevice.Description = description;

								// An imported device counts as configured (-1) only if it came
								// with a MIB list.
								if ( devMIB.Length == 0)
									theDevice.Configured = 0;
								else
									theDevice.Configured = -1;

								// The device is saved, then the file is reloaded, so the MIB paths
								// are checked and filtered the same way as any other load.
								Apply_Click(this, EventArgs.Empty);
								Refresh_Click (sender, EventArgs.Empty);
								progressCount++;

								if( progress != null )
									progress.SetValue( progressCount );
								
								progressInParams.Clear();
								progressOutParams.Clear();
								// inParam must be empty before the next ControlsToXML call, which
								// adds its XML at index 0.
								inParam.Clear();
								outParams.Clear();						
												
						}//end foreach					
						Refresh_Click (sender, EventArgs.Empty);

						progress.SetValue( discoverTime );
						progress.Complete();
						this.ParentForm.ParentForm.Show();
					}
					catch(Exception ex)
					{
						MessageBox.Show ( ex.Message + "\nThe import was stopped.", "Error While Importing Configuration");

						if( progress != null )
							progress.Complete();

						this.ParentForm.ParentForm.Show();
					}				
				}
			}//if ( DialogResult.OK == openFileDialog1.ShowDialog(this) )

			this.Cursor = Cursors.Default;
		}

		private void listViewDevices_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			MessageBox.Show(this, "checked");
		}//listViewDevices_ItemCheck
	}//end class
}
