/*
 * Builds and edits the list of member entries for a multiprocessor platform group shown in a
 * configuration dialog, and turns that list back into an assignment-info tree. The constructor
 * sets defaults and loads members from the group being edited.
 * InitializeModelFromGivenMpPlatformName can instead reload them from another group found through
 * the feature manager's platform object access, with the member count capped by the edited
 * group's. NewDataObject and RemoveDataObject edit the list, keeping processor names unique and
 * port addresses free, and GenerateAssingmentInfoOjb builds one parent register info with a child
 * assignment per member. A second class wraps a multiprocessor configuration and its topology
 * information as a property-grid list, one item per member, each reporting what is connected to
 * its four gigalink ports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.MPPlatformInterfaces;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Dialogs.Register;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.RDV.Resources;
using torneTec.Visualization.PropertyGrid;

//Assignment Specific Definitions
using AssignmentMode = torneTec.PlatformManagement.Automation.AssignmentMode;

namespace torneTec.PlatformObjects
{
	/// <summary>
	/// Dialog model for one multiprocessor group; m_mpMembers is the state that loading, editing
	/// and assignment generation all read and write.
	/// </summary>
	internal class ConfigureMultiProcControlModel
		: IConfigureMultiprocessorModel2, IConfigureMultiprocessorModel
	{
		#region 	Private Variables

		/// <summary>
		/// The group being edited, fixed for the model's life; InitializeModelFromGivenMpPlatform
		/// compares it by reference to tell whether a different reference group was given.
		/// </summary>
		readonly MPPlatform m_theSourceMpPlatform;

		/// <summary>
		/// Dialog rows, one per member processor, rebuilt on every load; order matters because the
		/// first row supplies the group's connection settings and reference names are copied by
		/// position.
		/// </summary>
		private List<MpGroupMemberDialogObject> m_mpMembers;

		/// <summary>
		/// Platform type written into every child register info; set from the loaded
		/// configuration's SystemType or through SelectedMpType, which AssignablePlatforms also
		/// uses as a filter.
		/// </summary>
		private PlatformType m_CurrentMemberPlatformType;

		// Currently us to select Interface Connection Type
		private InterfaceConnectionType m_CurrentInterfaceConnectionType;

		/// <summary>
		/// Mode given to rows created by NewDataObject, together with the interface connection type
		/// above.
		/// </summary>
		private AssignmentModeMp m_CurrentAssignmentMode;

		private List<PlatformType> m_PlatformTypesList;
		/// <summary>
		/// True only when the most recently loaded platform is in SDF content mode.
		/// </summary>
		private bool m_isConfiguredViaSDF;
		private bool m_isConfiguredViaAssignablePlaform;

		private IFeatureManager m_theFeatureManager;

		/// <summary>
		/// Display name and name captured on load and copied into the group register info by
		/// GenerateAssingmentInfoOjb.
		/// </summary>
		private string m_CurrenDisplayName;
		private string m_CurrentNetClient;
		private string m_CurrentName;
		private bool m_CurrenTopologyCheckSetting;
		#endregion 	Private Variables

		#region 	Public Constructors

		// Create new MpGroup
		public ConfigureMultiProcControlModel(MPPlatform thePlatform, IFeatureManager theFeatureManger)
		{
			// Must exist before InitializeModelFromGivenMpPlatform runs, since that method reads
			// and clears its Count.
			m_mpMembers = new List<MpGroupMemberDialogObject>();

			m_theSourceMpPlatform = thePlatform;
			m_theFeatureManager	= theFeatureManger;

			m_isConfiguredViaAssignablePlaform = false;
			// default values
			m_CurrenTopologyCheckSetting = true;
			m_CurrentInterfaceConnectionType = InterfaceConnectionType.USB;
			m_CurrentMemberPlatformType = PlatformType.DS1202;
			m_CurrentAssignmentMode = AssignmentModeMp.UseEqualPlatform;
			m_CurrentNetClient = "";

			// Per default the Platform Type Lbox contains DS1006 or DS1202
			m_PlatformTypesList = new List<PlatformType>();
			m_PlatformTypesList.Add(PlatformType.DS1006);
			m_PlatformTypesList.Add(PlatformType.DS1202);

			// Loads the edited group as its own reference, so members without an experiment name
			// are dropped and processor names are left as they are.
			InitializeModelFromGivenMpPlatform(m_theSourceMpPlatform);

		}

		#endregion

		/// <summary>
		/// Any mode other than UseIdenticalPlatform maps to UseEqualPlatform, so only these two
		/// values survive a round trip between the two enums.
		/// </summary>
		public AssignmentModeMp ConvertAssignmentEnum(AssignmentMode Mode)
		{
			if (Mode == AssignmentMode.UseIdenticalPlatform)
				return AssignmentModeMp.UseIdenticalPlatform;
			else
				return AssignmentModeMp.UseEqualPlatform;
		}
		public AssignmentMode ConvertAssignmentEnum(AssignmentModeMp Mode)
		{
			if (Mode == AssignmentModeMp.UseIdenticalPlatform)
				return AssignmentMode.UseIdenticalPlatform;
			else
				return AssignmentMode.UseEqualPlatform;
		}

		/// <summary>
		/// The default value text means "no reference", which reloads from the edited group; any
		/// other name is looked up among all platform objects, and a name that is not found leaves
		/// the model unchanged.
		/// </summary>
		public void InitializeModelFromGivenMpPlatformName(string PlatformName)
		{
			// this is the default value used if there is no other platform which can be used as reference
			if (PlatformName == RDVResources.IDS_DEFAULT_VALUE)
			{
				InitializeModelFromGivenMpPlatform(m_theSourceMpPlatform);
				return;
			}
			else
			{
				var theAccess = m_theFeatureManager.GetPlatformObjectAccess() as IPlatformObjectAccess;
				MPPlatform oReferencePlatform = null;
				var allPlatforms = theAccess.GetPlatformObjects() as IDictionary<string, IPlatformObject>;
				if (allPlatforms.ContainsKey(PlatformName))
				{
					oReferencePlatform = allPlatforms[PlatformName] as MPPlatform;
					InitializeModelFromGivenMpPlatform(oReferencePlatform);
				}
			}
		}

		/// <summary>
		/// Reads group settings from the given platform, rebuilds the rows from its members, caps
		/// the row count, drops uninitialized rows when no reference is given, and when a reference
		/// is given renames rows after the edited group's processors by position.
		/// </summary>
		public void InitializeModelFromGivenMpPlatform(MPPlatform SomeMpPlatform)
		{
			// Both casts assume the edited and reference platforms implement IMPConfiguration.
			var theSourceMpConfig = (IMPConfiguration)m_theSourceMpPlatform;
			var theReferenceMpConfig = (IMPConfiguration)SomeMpPlatform;

			// Get General settings from Mp PLatform called in Executer
			m_CurrentMemberPlatformType = theReferenceMpConfig.SystemType;
			m_CurrenDisplayName = SomeMpPlatform.DisplayName;
			m_CurrentName       = SomeMpPlatform.Name;
			m_CurrenTopologyCheckSetting = SomeMpPlatform.GeneralSettings.EnableTopologyCheck;

			// override state activ to be sure to use the assigned device
			// override state can only be set if it is an assignable platform
			if (SomeMpPlatform.IsAssignablePlatform(m_theFeatureManager))
			{
				// Reassigns the reference platform from its own register info in equal-platform
				// mode, which changes that platform object as a side effect of loading.
				SomeMpPlatform.AssignFromRegisterInfo(AssignmentMode.UseEqualPlatform, SomeMpPlatform.RegisterInfo);
			}


			// Check if the member platforms are already SDF configured or not
			if (SomeMpPlatform.ConfigurationMode == AllPlatformConfigurationModes.SdfContent)
			{
				m_isConfiguredViaSDF = true;
			}
			else
			{
				m_isConfiguredViaSDF = false;
			}

			// Get General settings from Member Platform
			int OldCountSize = m_mpMembers.Count;
			m_mpMembers.RemoveRange(0, m_mpMembers.Count);

			// Members whose assignment info is null get no row, so the list can end up shorter
			// than Platforms.
			foreach (IPlatformObject reference in theReferenceMpConfig.Platforms)
			{
				MpGroupMemberDialogObject TempMemberEntry = new MpGroupMemberDialogObject();
				TempMemberEntry.ProcessorName = MpExtensionHelpers.GetProcessorNameProperty(reference);

				// Extract assignment infos
				IAssignmentInfo TempAssignmentInfo;
				TempAssignmentInfo = (reference as IPlatformAssignment).AssignmentInfo;

				if (TempAssignmentInfo != null)
				{
					TempMemberEntry.Mode           = ConvertAssignmentEnum(TempAssignmentInfo.Mode);
					TempMemberEntry.ConnectionType = TempAssignmentInfo.ConnectionType;
					TempMemberEntry.NetClient      = TempAssignmentInfo.NetClient;
					TempMemberEntry.PortAddress    = FormatHelper.GetHexString(TempAssignmentInfo.PortAddress);
					// Empty board names and serial numbers are shown as the default value text;
					// GenerateAssingmentInfoOjb turns that text back into null.
					TempMemberEntry.BoardName      = string.IsNullOrEmpty(TempAssignmentInfo.BoardName) ?
														RDVResources.IDS_DEFAULT_VALUE :
														TempAssignmentInfo.BoardName;
					TempMemberEntry.SerialNumber   = string.IsNullOrEmpty(TempAssignmentInfo.SerialNumber) ?
														RDVResources.IDS_DEFAULT_VALUE :
														TempAssignmentInfo.SerialNumber;
					TempMemberEntry.Platform = reference;


					m_mpMembers.Add(TempMemberEntry);
				}

			}


			// Example: the edited group has 2 members and the reference yields 4 rows, so rows 3
			// and 4 are removed. With no source members and 3 rows before reload, a reference
			// yielding 5 keeps 3; with 0 rows before, nothing is capped.
			if (theSourceMpConfig.Platforms.Count > 0)
			{
				if (m_mpMembers.Count > theSourceMpConfig.Platforms.Count)
				{
					m_mpMembers.RemoveRange(theSourceMpConfig.Platforms.Count, m_mpMembers.Count-theSourceMpConfig.Platforms.Count);
				}
			}
			else
			{
				if (OldCountSize > 0)
				{
					if (m_mpMembers.Count > OldCountSize)
					{
						m_mpMembers.RemoveRange(OldCountSize, m_mpMembers.Count-OldCountSize);
					}
				}
			}

			{
				// Rows are collected first and removed afterwards, because removing from
				// m_mpMembers while enumerating it would throw.
				List<MpGroupMemberDialogObject> NotInitializedObjects = new List<MpGroupMemberDialogObject>();

				// drop members whose platform object has no experiment name
				if (m_theSourceMpPlatform == SomeMpPlatform) // only when there is no given reference MPPLatform
				{
					foreach (MpGroupMemberDialogObject member in m_mpMembers)
					{
						// Looks the member up by processor name; a row without a matching platform
						// is kept.
						IPlatformObject platform = SomeMpPlatform.Platforms.Item(member.ProcessorName);
						if(platform != null)
						{
							if(string.IsNullOrEmpty(platform.PoExperimentName))
								NotInitializedObjects.Add(member);
						}
					}
				}

				foreach (MpGroupMemberDialogObject notinitialized in NotInitializedObjects)
				{
					m_mpMembers.Remove(notinitialized);
				}


				if (m_theSourceMpPlatform != SomeMpPlatform)
				{
					// Example: the edited group's processors are A, B and C and two rows remain,
					// so the rows take the names A and B; if there are more rows than source
					// processors, names stay unchanged.
					if (theSourceMpConfig.Platforms.Count >= m_mpMembers.Count) // if a reference platform os given and it has more platforms we take the processornames from these platforms
					{
						for (int counter = 0; counter < m_mpMembers.Count; counter++)
						{
							m_mpMembers.ElementAt(counter).ProcessorName =
							MpExtensionHelpers.GetProcessorNameProperty(theSourceMpConfig.Platforms.Item(counter));

						}

					}
				}

			}

		}

		// converts a dialog member object to a data object
		private static object ConvertToObject(MpGroupMemberDialogObject theObj)
		{
			return theObj;
		}

		/// <summary>
		/// Scans upward from 0x300 in steps of 0x10 until no row uses the value; e.g. rows at 0x300
		/// and 0x310 give 0x320, while a single row at 0x320 gives 0x300.
		/// </summary>
		public int GetNextUnusedDefaultPortAddress()
		{
			List<int> portAddresses = new List<int>();
			int portAddress = 0x300;
			bool valueFound = false;
			// get current port addresses

			foreach(MpGroupMemberDialogObject member in m_mpMembers)
				portAddresses.Add(member.PortAddressAsInt);

			while (!valueFound)
			{
				if (portAddresses.Contains(portAddress))
					portAddress += 0x10;
				else
					valueFound = true;
			}
			return portAddress;
		}

		/// <summary>
		/// The predicate reports a name as taken when any row already uses it, so the generator
		/// skips names already in use.
		/// </summary>
		private string CreateFreeDefaultProcessorName()
		{
			return ProcessorNameGenerator.GetProcessorName(0, name => !IsProcessorNameUnique(name));
		}


		/// <summary>
		/// Case-insensitive invariant comparison, so "Cpu1" and "CPU1" count as the same name.
		/// </summary>
		public Boolean IsProcessorNameUnique(string Name)
		{
			foreach (MpGroupMemberDialogObject member in m_mpMembers)
			{
				if (member.ProcessorName.Equals(Name, StringComparison.InvariantCultureIgnoreCase))
					return false;
			}
			return true;
		}



		/// <summary>
		/// Returns null for fewer than two rows; otherwise builds an active MultiProcessor parent
		/// register info, then one child AssignmentInfo per row in list order.
		/// </summary>
		public IAssignmentInfo GenerateAssingmentInfoOjb()
		{
			// return no assignment info if there are no platforms
			// or just one entry
			if (m_mpMembers.Count < 2)
				return null;


			// General Register  Info Object
			var newRegister = new PlatformRegisterInfo();
			newRegister.Active = true;
			newRegister.PlatformType = PlatformType.MultiProcessor.ToString();

			newRegister.DisplayName = m_CurrenDisplayName;
			newRegister.Name        = m_CurrentName;
			newRegister.PlatformType = PlatformType.MultiProcessor.ToString();

	
			// only use the value of the first Device entry
			if (m_mpMembers.Count > 0)
			{
				newRegister.ConnectionType = m_mpMembers[0].ConnectionType;
				if (m_mpMembers[0].ConnectionType == InterfaceConnectionType.TcpIpNetwork)
					newRegister.IPAddress = m_mpMembers[0].NetClient;
			}

			// set topology check
			int enableTopologyCheck = Convert.ToInt32(m_theSourceMpPlatform.GeneralSettings.EnableTopologyCheck);
			newRegister.Configuration.Add("EnableTopologyCheck", enableTopologyCheck);
			
            var Mp =  new MPAssignmentInfo(AssignmentMode.UseEqualPlatform, newRegister);
			foreach (MpGroupMemberDialogObject MpObj in m_mpMembers)
			{
				// Platform has been already added when dialog was created.

				// create single assignment info
				(m_theSourceMpPlatform.Platforms as MPPlatformCollection).GetChildByProcessorName(MpObj.ProcessorName);
				// We have to use the given AssignmentMode given by MpObj, otherwise MpObj.Mode will be always overruled!
				AssignmentMode CurrentAssignmentMode = ConvertAssignmentEnum(MpObj.Mode);

				var childRegister = new PlatformRegisterInfo();
				childRegister.Active       = true;

				// check if a board name is given
				if (MpObj.BoardName == RDVResources.IDS_DEFAULT_VALUE)
					childRegister.BoardName = null;
				else
					childRegister.BoardName = MpObj.BoardName;

				//Platform Configuration
				childRegister.Configuration.Add("ProcessorName", MpObj.ProcessorName);

				if (MpObj.Platform != null)
				{
					// Writes the possibly edited name back onto the member platform object while
					// building the result.
					MpExtensionHelpers.SetProcessorNameProperty(MpObj.Platform, MpObj.ProcessorName);
				}

				childRegister.PlatformType = m_CurrentMemberPlatformType.ToString();

				// save port address as string in hex format
				childRegister.PortAddress  = FormatHelper.GetHexValue(MpObj.PortAddress, 0);


				// A serial number is kept only for UseIdenticalPlatform rows that have a real
				// value; every other case stores null.
				if (MpObj.SerialNumber == RDVResources.IDS_DEFAULT_VALUE)
					childRegister.SerialNumber = null;
				else
				{
					if (CurrentAssignmentMode == AssignmentMode.UseIdenticalPlatform)
						childRegister.SerialNumber = MpObj.SerialNumber;
					else
						childRegister.SerialNumber = null; // serioal number is only needed for UseIdenticalPlatform otherwise other devices with the same portaddress cannot be detected
				}

				childRegister.ConnectionType = MpObj.ConnectionType;

				// Only TCP/IP rows carry an address; other connection types get an empty string.
				if (MpObj.ConnectionType == InterfaceConnectionType.TcpIpNetwork)
					childRegister.IPAddress = MpObj.NetClient;
				else
					childRegister.IPAddress = "";


				var ChildAssignment = new AssignmentInfo(CurrentAssignmentMode, childRegister);
				Mp.Add(ChildAssignment);
			}
			return Mp;
		}

		public bool IsConfiguredViaSDF
		{
			get { return m_isConfiguredViaSDF;}
		}

		public bool IsConfiguredViaAssignablePlaform 
		{ 
			get { return m_isConfiguredViaAssignablePlaform; }
			set { m_isConfiguredViaAssignablePlaform = value; }
		}

		/// <summary>
		/// Returns a new list on each read, but its elements are the same row objects, so edits
		/// made through them change the model.
		/// </summary>
		public IList<object> DataObjects
		{
			get { return m_mpMembers.ConvertAll<object>(ConvertToObject); }
		}

		/// <summary>
		/// Creates and appends a row with a unique processor name, the current connection type and
		/// mode, a free port address, the last row's net client (default value text when the list
		/// is empty) and the default board name.
		/// </summary>
		public object NewDataObject()
		{
			//The ProcessorName has to be unique per Mp Platform
			String ProcessorName = CreateFreeDefaultProcessorName();
			String BoardName      = RDVResources.IDS_DEFAULT_VALUE;
			String IPAdress = RDVResources.IDS_DEFAULT_VALUE;


			if (m_mpMembers.Count > 0)
			{
				IPAdress = m_mpMembers[m_mpMembers.Count-1].NetClient;
			}

			// Calculate a unique PortAddress because if devices are assigned later, this adress will used for Assignment
			int PortAddress = GetNextUnusedDefaultPortAddress();

			MpGroupMemberDialogObject newMpGroupMember =
				new MpGroupMemberDialogObject(
					ProcessorName,
					m_CurrentInterfaceConnectionType,
					m_CurrentAssignmentMode,
					PortAddress,
					IPAdress, 0, BoardName			);

			m_mpMembers.Add(newMpGroupMember);
			return newMpGroupMember;
		}

		/// <summary>
		/// A tree node selects its DataObject row; any other non-null object removes the last row.
		/// Returns false only when the list is empty or data is null, and otherwise clears the
		/// processor name on the row's platform and assignment info.
		/// </summary>
		public Boolean RemoveDataObject(Object data)
		{
			torneTec.PlatformManagement.Dialogs.Controls.ConfigureMultiprocessorTreeNode selected = data as torneTec.PlatformManagement.Dialogs.Controls.ConfigureMultiprocessorTreeNode;
			if (m_mpMembers.Count > 0 && data != null)
            {
                MpGroupMemberDialogObject member = null;
                if (selected != null)
                    member = selected.DataObject as MpGroupMemberDialogObject;
                else
                    member = m_mpMembers[m_mpMembers.Count - 1];

				if (member != null)
				{
					if (member.Platform != null)
					{
						MpExtensionHelpers.SetProcessorNameProperty(member.Platform, "");
						IPlatformAssignment assignment = member.Platform as IPlatformAssignment;
						if (assignment != null)
						{
							assignment.AssignmentInfo.ProcessorName = null;
						}
					}
				}
				m_mpMembers.Remove(member);
				return true;
			}
			else return false;
		}

		public ICollection MpTypes
		{
			get {return m_PlatformTypesList;}
		}

		public PlatformType SelectedMpType
		{
			set { m_CurrentMemberPlatformType = value; }
			get { return m_CurrentMemberPlatformType; }
		}


		public InterfaceConnectionType CurrentInterfaceConnectionType
		{
			set { m_CurrentInterfaceConnectionType = value; }
			get { return m_CurrentInterfaceConnectionType; }
		}

		/// <summary>
		/// Rebuilt from all platform objects on every read. Reading it also resets AssignedPlatform
		/// to the default value text when the current selection is empty or not among the offered
		/// names.
		/// </summary>
		public ICollection AssignablePlatforms
		{
			get 
			{
				IPlatformObjectAccess theAccess = m_theFeatureManager.GetPlatformObjectAccess() as IPlatformObjectAccess;

				List<string> tmpList = new List<string>();

				IDictionary<string, IPlatformObject> allPlatforms = 
					theAccess.GetPlatformObjects() as IDictionary<string, IPlatformObject>;

				ICollection<IPlatformObject>platformList = 
					allPlatforms.Values;

				foreach (IPlatformObject platform in platformList)
				{
					// Offered only for other MultiProcessor groups whose Active property is 0. When the
					// source has members, the reference must also have the same system type and at
					// least as many members.
					if ( (platform.ProvidedPlatformType == PlatformType.MultiProcessor) &&
							!m_theSourceMpPlatform.Equals(platform))
					{
						object active;
						(platform as IPlatformProperties).GetProperty(PlatformProperty.Active, out active);

						// The unboxing cast assumes the Active property is stored as an Int32.
						if (0 == (Int32) active) // if me multiple mp platforms then this one also has to be aktive
						{
							if (m_theSourceMpPlatform.Platforms.Count == 0)
							{
								tmpList.Add(platform.PoName);
							}
							else if (m_theSourceMpPlatform.Platforms.Count > 0)
							{
								IMPConfiguration mpPlatform = (platform as IMPConfiguration);

								// Platform Type has to match
								if (mpPlatform.SystemType == this.SelectedMpType)
								{
									// number of member platforms must be equal or greater than the existing configuration
									if (mpPlatform.Platforms.Count >= m_theSourceMpPlatform.Platforms.Count)
									{
										tmpList.Add(platform.PoName);
									}
								}
							}
						}
					}
				}

				if ( ( AssignedPlatform is String && String.IsNullOrEmpty((String)AssignedPlatform)) || !tmpList.Contains ( (String)AssignedPlatform))
				{
					AssignedPlatform = RDVResources.IDS_DEFAULT_VALUE;
				}

				return tmpList;
			}
		}

		/// <summary>
		/// Name of the chosen reference group; declared as object, but AssignablePlatforms casts it
		/// to string.
		/// </summary>
		public Object AssignedPlatform
		{
			get;
			set;
		}

	}

	#region TopologyGridList Helper class

	/// <summary>
	/// Helperclass for automatic creation of propertygrids, to show all node entrys of the topology of the Mp Group in a propertygridlist
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[DisplayName("Device")]
	public class MPTopologyGridList : Visualization.PropertyGrid.IPropertyGridBaseList, Visualization.PropertyGrid.INotifyListChanged
	{
		/// <summary>
		/// One grid row per member platform; its topology entry is looked up by device name only in
		/// the constructor, so newer topology data needs RefreshList.
		/// </summary>
		internal class MPTopologyDataItem
		{
			private torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyData m_topData;
			private string m_deviceName;
			private IMPConfiguration m_mpConfig;
			private torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyInformation m_info;
			private IPlatformObject m_MemberPlatform;

			public MPTopologyDataItem(IPlatformObject theMemberPlatform, string deviceName, IMPConfiguration mpConfig, torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyInformation info)
			{
				m_deviceName = deviceName;
				m_mpConfig = mpConfig;
				m_info = info;
				m_MemberPlatform = theMemberPlatform;
				if (m_info != null)
					m_info.find_ItemByDeviceName(deviceName, out m_topData);
			}

			/// <summary>
			/// Appends the processor name read from the member's device properties, e.g. "Dev1
			/// (CPU2)".
			/// </summary>
			public override string ToString()
			{
				var tmpdev = m_MemberPlatform.PoInternalInterfaces as torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IDeviceProperties;
				object val;
				tmpdev.GetProperty("ProcessorName", out val);
				return m_deviceName + " (" + val.ToString() + ")";
			}

			[Browsable(false)]
			// should Reference the m_deviceName we use it also for the ToString method
			public string Name
			{
				get
				{
					return m_deviceName;
				}
			}

			[SortOrder(8)]
			public string Gigalink0
			{
				get
				{
					return this.getGigalink(0);
				}
			}

			[SortOrder(6)]
			public string Gigalink1
			{
				get
				{
					return this.getGigalink(1);
				}
			}

			[SortOrder(4)]
			public string Gigalink2
			{
				get
				{
					return this.getGigalink(2);
				}
			}

			[SortOrder(2)]
			public string Gigalink3
			{
				get
				{
					return this.getGigalink(3);
				}
			}

			/// <summary>
			/// Returns "NC" when the device has no topology data or the port's serial number is 0
			/// or 127; otherwise resolves serial number to device name to processor name, e.g.
			/// "CPU2:1".
			/// </summary>
			private string getGigalink(int portNr)
			{
				string ret = "NC";

				if (m_topData != null)
				{
					Int32 foreignPort;
					int sn;
					Int32 dummy;
					// The last two out values are written into the same variable and are not used.
					m_topData.get_TopologyEntry(portNr, out foreignPort, out sn, out dummy, out dummy);
					if (sn != 0 && sn != 127)
					{
						string foreignDeviceName;
						string foreignprocessorName;
						m_info.get_DeviceNameBySerialNumber(sn, out foreignDeviceName);
						foreignprocessorName = m_mpConfig.GetProcessorName(foreignDeviceName);
						ret = foreignprocessorName + ":" + foreignPort.ToString();
					}
				}
				return ret;
			}
		}

		private torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyInformation m_topInfo;
		private IMPConfiguration m_mpConfig;
		private List<MPTopologyDataItem> m_topologies = new List<MPTopologyDataItem>();

		public MPTopologyGridList(IMPConfiguration mpConfig, torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMPTopologyInformation info)
		{
			m_mpConfig = mpConfig;
			m_topInfo = info;
			RefreshList();
		}

		/// <summary>
		/// Rebuilds the items in member order and raises ListChanged; when called from the
		/// constructor, no handler can be attached yet.
		/// </summary>
		public void RefreshList()
		{
			m_topologies.Clear();
			foreach (IPlatformObject Platform in m_mpConfig.Platforms)
			{
				m_topologies.Add(new MPTopologyDataItem(Platform, Platform.PoName, m_mpConfig, m_topInfo));
			}
			if (ListChanged != null)
				ListChanged(this, new EventArgs());
		}

		#region IPropertyGridBaseList Members

		[Browsable(false)]
		public int Count
		{
			get { return m_topologies.Count; }
		}

		/// <summary>
		/// The index goes straight to the list indexer, so an out-of-range value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[Browsable(true)]
		public object Item(int index)
		{
			return m_topologies[index];
		}

		[Browsable(false)]
		public Type ListItemType
		{
			get { return typeof(MPTopologyDataItem); }
		}

		#endregion

		#region INotifyListChanged Members

		public event EventHandler ListChanged;

		#endregion
	}

	#endregion
}
