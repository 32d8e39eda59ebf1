/*
 * Builds and fills a network status tab with four expandable sections (current connection, Wi‑Fi,
 * cellular and Bluetooth), each a header row over a details table of label/value cells. CreateView
 * starts an asynchronous load, and OnInitialDataLoaded builds every section with empty value
 * cells, keeping a reference to each cell in a field. UpdateUI later writes values from the latest
 * fetched AllNetworkInfo snapshot into those cells, but only for expanded sections unless forced.
 * Update, Refresh and Export all reload through RefreshInternal, which replaces the snapshot and
 * calls UpdateUI again, so nothing can be filled before the initial load has built the views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using AndroidUtilities.Utilities;
using NorvoNex.Extensions;
using NorvoNex.Utilities;
using SystemInformation.DataProvider;
using SystemInformation.Utilities;
using static IxbeBex.Tabs.DataTab;
using static IxbeBex.Utilities.DataTabTable;
using static IxbeBex.Utilities.NetUtilities;
using static SystemInformation.DataProvider.NetworkInformation;
using static SystemInformation.Utilities.NetworkUtilities;
using Application = Android.App.Application;
using File = System.IO.File;
using Orientation = Android.Widget.Orientation;
using WebView = Android.Webkit.WebView;

namespace IxbeBex.Tabs
{
    /// <summary>
    /// Network tab. Its value cells are created once and rewritten in place on each update, except
    /// the Bluetooth device rows, which are rebuilt each time.
    /// </summary>
    public class DataTabNetwork : DataTab
    {
        #region Members

        #region Wifi

        /// <summary>
        /// Wi‑Fi value cells. Each is assigned through an out parameter in CreateWifiDetailsView
        /// and holds an empty string until UpdateUI writes to it.
        /// </summary>
        private TextView CellWifiAvailable;
        private TextView CellWifiConnected;
        private TextView CellWifiSsid;
        private TextView CellWifiBssid;
        private TextView CellWifiSsidHidden;
        private TextView CellWifiWapVendor;
        private TextView CellWifiSecurityMode;
        private TextView CellWifiChannel;
        private TextView CellWifiSignalStrength;
        private TextView CellWifiSpeedMbps;
        private TextView CellWifiFrequencyMhz;
        private TextView CellWifiIpV4Addresses;
        private TextView CellWifiIpV6Addresses;
        private TextView CellWifiMac;
        private TextView CellWifiVendor;
        private TextView CellWifiDhcpServer;
        private TextView CellWifiDhcpClient;
        private TextView CellWifiDhcpGateway;
        private TextView CellWifiDhcpDnsServers;
        private TextView CellWifiDhcpNetmask;
        private TextView CellWifiDhcpLease;
        private TextView CellWifiBytesReceived;
        private TextView CellWifiBytesSent;

        #endregion Wifi

        #region Cellular

        /// <summary>
        /// Cellular value cells, assigned in CreateCellularDetailsView and written in the cellular
        /// block of UpdateUI.
        /// </summary>
        private TextView CellCellularAvailable;
        private TextView CellCellularConnected;
        private TextView CellCellularRoaming;
        private TextView CellCellularFailover;
        private TextView CellCellularNetworkType;
        private TextView CellCellularPhoneType;
        private TextView CellCellularMccMnc;
        private TextView CellCellularNetworkOperator;
        private TextView CellCellularExtraInfo;
        /// <summary>
        /// Parallel lists with one entry per SIM slot, added in the same loop iteration, so index i
        /// in every list refers to the same SIM. UpdateUI takes its loop bound from
        /// CellCellularSimStates.Count and indexes the other four lists with it.
        /// </summary>
        private readonly List<TextView> CellCellularSimStates = new List<TextView>();
        private readonly List<TextView> CellCellularSimOperators = new List<TextView>();
        private readonly List<TextView> CellCellularSimMccMncs = new List<TextView>();
        private readonly List<TextView> CellCellularSimImeis = new List<TextView>();
        private readonly List<TextView> CellCellularSimMeids = new List<TextView>();
        private TextView CellCellularIpV4Addresses;
        private TextView CellCellularIpV6Addresses;
        private TextView CellCellularMac;
        private TextView CellCellularVendor;
        private TextView CellCellularDhcpDnsServers;
        private TextView CellCellularBytesReceived;
        private TextView CellCellularBytesSent;
        private TextView CellCellularPhoneNumber;
        private TextView CellCellularVoiceMailNumber;

        #endregion Cellular

        #region Current connection

        /// <summary>
        /// Cells for the current connection section, the only section that starts expanded and so
        /// the only one filled by the first UpdateUI call.
        /// </summary>
        private TextView CellCurrentConnectionPrivateV4Ip;
        private TextView CellCurrentConnectionPrivateV6Ip;
        private TextView CellCurrentConnectionPublicIp;
        private TextView CellCurrentConnectionInterfaces;
        private TextView CellCurrentConnectionDnsServers;
        private TextView CellCurrentConnectionGeolocationAsn;
        private TextView CellCurrentConnectionGeolocationIsp;
        private TextView CellCurrentConnectionGeolocationLocation;
        private TextView CellCurrentConnectionGeolocationPositioning;
        private TextView CellCurrentConnectionBytesReceived;
        private TextView CellCurrentConnectionBytesSent;

        #endregion Current connection

        #region Bluetooth

        /// <summary>
        /// Bluetooth value cells, assigned in CreateBluetoothDetailsView.
        /// </summary>
        private TextView CellBluetoothAvailable;
        private TextView CellBluetoothEnabled;
        private TextView CellBluetoothName;
        private TextView CellBluetoothMacAddress;
        private TextView CellBluetoothVendor;
        private TextView CellBluetoothScanMode;
        private TextView CellBluetoothState;
        private TextView CellBluetoothBondedDevicesCount;
        /// <summary>
        /// Table for the known devices section. It is kept so that UpdateUI can remove the device
        /// rows from the previous update and append fresh ones.
        /// </summary>
        private TableLayout TableBluetoothBondedDevices;

        #endregion Bluetooth

        #endregion Members

        #region Properties

        /// <summary>
        /// Data source, created once in the constructor. It is used both for loading
        /// (LoadInitialData) and for reading the result (GetAllNetworkInfo).
        /// </summary>
        private NetworkInformation NetworkInformation { get; set; }
        /// <summary>
        /// Most recent snapshot, replaced after every load. UpdateUI and OnPositionClick read it,
        /// and a section toggle redraws from it without fetching again.
        /// </summary>
        private AllNetworkInfo LatestFetchedAllNetworkInformation { get; set; }
        /// <summary>
        /// Expanded state of each section. The header click toggles it, and it decides which
        /// sections UpdateUI fills when force is false. Only the current connection section starts
        /// expanded.
        /// </summary>
        private ExpandableSection SectionCurrentConnection { get; } = new ExpandableSection { Expanded = true };
        private ExpandableSection SectionWifi { get; } = new ExpandableSection();
        private ExpandableSection SectionCellular { get; } = new ExpandableSection();
        private ExpandableSection SectionBluetooth { get; } = new ExpandableSection();

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Creates the data source only. No views exist until CreateView runs and the initial load
        /// calls back.
        /// </summary>
        public DataTabNetwork(Context context) : base(context)
        {
            NetworkInformation = new NetworkInformation(context);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The container is created before loading starts, because the load callback adds the four
        /// section views to DataView.
        /// </summary>
        protected override void CreateView(bool blockThread)
        {
            CreateContainer();

            // blockThread is passed through to the loader, and OnInitialDataLoaded runs once data
            // is ready.
            NetworkInformation.LoadInitialData(blockThread, OnInitialDataLoaded);
        }

        /// <summary>
        /// Builds the whole tab from the first snapshot, fills it, and only then marks the tab as
        /// loaded. Update and Refresh check HasInitialDataLoaded, so they cannot touch the cell
        /// fields before this method has assigned them.
        /// </summary>
        private void OnInitialDataLoaded()
        {
            // The snapshot is taken before the views are built, because the cellular section sizes
            // its SIM rows from it.
            LatestFetchedAllNetworkInformation = NetworkInformation.GetAllNetworkInfo();

            // Sections are added in the order current connection, Wi‑Fi, cellular, Bluetooth.
            // Export assigns icons to page sections by this same index order.
            View currentConnectionView = CreateCurrentConnectionView();
            DataView.AddView(currentConnectionView);

            View wifiView = CreateWifiView();
            DataView.AddView(wifiView);

            View cellularView = CreateCellularView(LatestFetchedAllNetworkInformation);
            DataView.AddView(cellularView);

            View bluetoothView = CreateBluetoothView(LatestFetchedAllNetworkInformation);
            DataView.AddView(bluetoothView);

            // Not forced, so only the expanded sections are written. With the default states this
            // fills just the current connection section.
            UpdateUI(false);

            // Set last, so a concurrent Update or Refresh that checks the flag sees fully built
            // cells.
            HasInitialDataLoaded = true;
        }

        /// <summary>
        /// Wraps the Wi‑Fi header and details rows in their own table between top and bottom
        /// dividers. The details row starts hidden or shown according to SectionWifi.
        /// </summary>
        private View CreateWifiView()
        {
            TableRow wifiRow =
                CreateIconHeaderRow(Context, Context.GetDrawable(Resource.Drawable.ic_wifi_black_36dp), null, "Wifi");

            // An expanded section gets the details background on its header. OnSectionClick keeps
            // this colour in step when the section is toggled.
            if (SectionWifi.Expanded)
            {
                wifiRow.SetBackgroundColor(new Color(Context.GetColorWrapper(Resource.Color.appDetailsBackground)));
            }

            // The details row is created before the click handler, because the lambda captures
            // both rows so it can toggle them later.
            TableRow wifiDetailsRow = CreateWifiDetailsView();

            wifiRow.Click += (sender, e) => { OnSectionClick(SectionWifi, wifiRow, wifiDetailsRow); };

            TableLayout tableLayout = new TableLayout(Context);
            // Column 1 stretches to take the remaining width of the table.
            tableLayout.SetColumnStretchable(1, true);
            tableLayout.AddView(CreateAppDividerTop(Context));
            tableLayout.AddView(wifiRow);
            tableLayout.AddView(wifiDetailsRow);
            tableLayout.AddView(CreateAppDividerBottom(Context));

            return tableLayout;
        }

        /// <summary>
        /// Builds the Wi‑Fi details row: an operations bar, then the basic, DHCP and usage tables
        /// stacked vertically. Every value cell starts as an empty string and is filled later by
        /// UpdateUI.
        /// </summary>
        private TableRow CreateWifiDetailsView()
        {
            TableRow row = CreateAppDetailsRow(Context);

            // Gone rather than Invisible, so a collapsed section takes no space in the layout.
            row.Visibility = SectionWifi.Expanded ? ViewStates.Visible : ViewStates.Gone;

            // Spans both columns of the parent table, so the details sit under both the icon and
            // the title of the header.
            LinearLayout detailsLayout = new LinearLayout(Context).SetColSpan(2);
            detailsLayout.Orientation = Orientation.Vertical;

            // The operations bar comes first, so it is index 0 in the loop below and gets no
            // divider above it.
            List<TableLayout> sectionViews = new List<TableLayout>
            {
                CreateWifiDetailsOperations()
            };

            //
            // Basic
            //
            TableLayout basicSection = CreateAppDetailsSectionTable(Context, "Basic information", 1);

            // The out argument stores the created value cell in its field. Without it, UpdateUI
            // would have no reference to write to.
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Available", "", out CellWifiAvailable));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Connected", "", out CellWifiConnected));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "SSID", "", out CellWifiSsid));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Hidden SSID", "", out CellWifiSsidHidden));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "BSSID", "", out CellWifiBssid));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "WAP Vendor", "", out CellWifiWapVendor));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Security mode", "", out CellWifiSecurityMode));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Signal strength", "", out CellWifiSignalStrength));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Speed", "", out CellWifiSpeedMbps));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Channel", "", out CellWifiChannel));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Frequency", "", out CellWifiFrequencyMhz));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "IP address", "", out CellWifiIpV4Addresses));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "IPv6 address", "", out CellWifiIpV6Addresses));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "MAC address", "", out CellWifiMac));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Vendor", "", out CellWifiVendor));

            sectionViews.Add(basicSection);

            //
            // DHCP
            //
            TableLayout dhcpSection = CreateAppDetailsSectionTable(Context, "DHCP", 1);

            AddDataRow(Context, dhcpSection,
                CreateDataRow(Context, "IP address", "", out CellWifiDhcpClient));
            AddDataRow(Context, dhcpSection,
                CreateDataRow(Context, "Subnet mask", "", out CellWifiDhcpNetmask));
            AddDataRow(Context, dhcpSection,
                CreateDataRow(Context, "Server", "", out CellWifiDhcpServer));
            AddDataRow(Context, dhcpSection,
                CreateDataRow(Context, "Gateway", "", out CellWifiDhcpGateway));
            AddDataRow(Context, dhcpSection,
                CreateDataRow(Context, "DNS servers", "", out CellWifiDhcpDnsServers));
            AddDataRow(Context, dhcpSection,
                CreateDataRow(Context, "Lease", "", out CellWifiDhcpLease));

            sectionViews.Add(dhcpSection);

            //
            // Usage
            //
            TableLayout usageSection = CreateAppDetailsSectionTable(Context, "Usage (since boot)", 1);

            AddDataRow(Context, usageSection,
                CreateDataRow(Context, "Data received", "", out CellWifiBytesReceived));
            AddDataRow(Context, usageSection,
                CreateDataRow(Context, "Data sent", "", out CellWifiBytesSent));

            sectionViews.Add(usageSection);

            //
            // Show all sections
            //
            for (int i = 0; i < sectionViews.Count; i++)
            {
                // Dividers go only between consecutive tables. For the four Wi‑Fi tables
                // (operations, basic, DHCP, usage) that makes three dividers.
                if (i > 0)
                {
                    detailsLayout.AddView(CreateAppDetailsSectionDivider(Context));
                }

                detailsLayout.AddView(sectionViews[i]);
            }

            row.AddView(detailsLayout);

            return row;
        }

        /// <summary>
        /// Icon-only buttons that open the system Wi‑Fi screen and the Wi‑Fi IP settings screen.
        /// </summary>
        private TableLayout CreateWifiDetailsOperations()
        {
            TableLayout section = CreateAppDetailsSectionTable(Context, null, null);

            TableRow operationsRow = new TableRow(Context);

            ImageButton openWifiSettingsButton = new ImageButton(Context);
            openWifiSettingsButton.SetColorFilter(Color.SlateGray);
            openWifiSettingsButton.SetImageResource(Resource.Drawable.ic_wifi_tethering_white_48dp);
            // Errors from starting the settings screen are caught inside OpenWifiSettings, so a
            // device without that screen does not crash the click.
            openWifiSettingsButton.Click += (sender, e) => { OpenWifiSettings(); };
            operationsRow.AddView(openWifiSettingsButton);

            ImageButton openWifiIpSettingsButton = new ImageButton(Context);
            openWifiIpSettingsButton.SetColorFilter(Color.SlateGray);
            openWifiIpSettingsButton.SetImageResource(Resource.Drawable.ic_settings_applications_black_24dp);
            openWifiIpSettingsButton.Click += (sender, e) => { OpenWifiIpSettings(); };
            operationsRow.AddView(openWifiIpSettingsButton);

            section.AddView(operationsRow);

            return section;
        }

        /// <summary>
        /// Same layout as the Wi‑Fi section. It takes the snapshot because the details row needs
        /// the SIM count.
        /// </summary>
        private View CreateCellularView(AllNetworkInfo allNetworkInformation)
        {
            TableRow cellularRow =
                CreateIconHeaderRow(Context, Context.GetDrawable(Resource.Drawable.cellular_black_36dp), null, "Cellular");

            if (SectionCellular.Expanded)
            {
                cellularRow.SetBackgroundColor(new Color(Context.GetColorWrapper(Resource.Color.appDetailsBackground)));
            }

            TableRow cellularDetailsRow = CreateCellularDetailsView(allNetworkInformation);

            cellularRow.Click += (sender, e) => { OnSectionClick(SectionCellular, cellularRow, cellularDetailsRow); };

            TableLayout tableLayout = new TableLayout(Context);
            tableLayout.SetColumnStretchable(1, true);
            tableLayout.AddView(CreateAppDividerTop(Context));
            tableLayout.AddView(cellularRow);
            tableLayout.AddView(cellularDetailsRow);
            tableLayout.AddView(CreateAppDividerBottom(Context));

            return tableLayout;
        }

        /// <summary>
        /// Builds the cellular details row. The number of SIM blocks is fixed here from the
        /// snapshot passed in and is not changed by later updates.
        /// </summary>
        private TableRow CreateCellularDetailsView(AllNetworkInfo allNetworkInformation)
        {
            TableRow row = CreateAppDetailsRow(Context);

            row.Visibility = SectionCellular.Expanded ? ViewStates.Visible : ViewStates.Gone;

            LinearLayout detailsLayout = new LinearLayout(Context).SetColSpan(2);
            detailsLayout.Orientation = Orientation.Vertical;

            List<TableLayout> sectionViews = new List<TableLayout>
            {
                CreateCellularDetailsOperations()
            };

            //
            // Basic
            //
            TableLayout basicSection = CreateAppDetailsSectionTable(Context, "Basic information", 1);

            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Available", "", out CellCellularAvailable));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Connected", "", out CellCellularConnected));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Roaming", "", out CellCellularRoaming));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Failover", "", out CellCellularFailover));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Network type", "", out CellCellularNetworkType));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Network operator", "", out CellCellularNetworkOperator));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "MCC/MNC", "", out CellCellularMccMnc));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Extra information", "", out CellCellularExtraInfo));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Phone number", "", out CellCellularPhoneNumber));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Voice mail", "", out CellCellularVoiceMailNumber));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Phone type", "", out CellCellularPhoneType));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "IP address", "", out CellCellularIpV4Addresses));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "IPv6 address", "", out CellCellularIpV6Addresses));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "MAC address", "", out CellCellularMac));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Vendor", "", out CellCellularVendor));

            sectionViews.Add(basicSection);

            //
            // SIM
            //
            int numSims = allNetworkInformation?.CellularInformation?.Sims?.Count ?? 0;
            // numSims is 0 when the snapshot, its cellular information or its SIM list is null. In
            // that case only the "Slots" row is shown.
            TableLayout simSection = CreateAppDetailsSectionTable(Context, "SIM", 1);

            // The slot count is written once as a fixed value, with no field kept for it, so
            // UpdateUI never changes it.
            AddDataRow(Context, simSection, CreateDataRow(Context, "Slots", numSims.ToString()));

            // Headings count from 1, giving "SIM #1" and "SIM #2" for two SIMs, while the list
            // indices used in UpdateUI count from 0.
            for (int i = 1; i <= numSims; i++)
            {
                simSection.AddView(CreateAppDetailsSectionHeading(Context, $"SIM #{i}"));

                AddDataRow(Context, simSection,
                    CreateDataRow(Context, "- State", "", out TextView simState));
                AddDataRow(Context, simSection,
                    CreateDataRow(Context, "- Operator", "", out TextView simOperator));
                AddDataRow(Context, simSection,
                    CreateDataRow(Context, "- MCC/MNC", "", out TextView simMccMnc));
                AddDataRow(Context, simSection,
                    CreateDataRow(Context, "- IMEI", "", out TextView simImei));
                AddDataRow(Context, simSection,
                    CreateDataRow(Context, "- MEID", "", out TextView simMeid));

                // All five cells for one SIM are added in the same iteration, which keeps the
                // parallel lists aligned.
                CellCellularSimStates.Add(simState);
                CellCellularSimOperators.Add(simOperator);
                CellCellularSimMccMncs.Add(simMccMnc);
                CellCellularSimImeis.Add(simImei);
                CellCellularSimMeids.Add(simMeid);
            }

            sectionViews.Add(simSection);

            //
            // DHCP
            //
            TableLayout dhcpSection = CreateAppDetailsSectionTable(Context, "DHCP", 1);

            AddDataRow(Context, dhcpSection,
                CreateDataRow(Context, "DNS servers", "", out CellCellularDhcpDnsServers));

            sectionViews.Add(dhcpSection);

            //
            // Usage
            //
            TableLayout usageSection = CreateAppDetailsSectionTable(Context, "Usage (since boot)", 1);

            AddDataRow(Context, usageSection,
                CreateDataRow(Context, "Data received", "", out CellCellularBytesReceived));
            AddDataRow(Context, usageSection,
                CreateDataRow(Context, "Data sent", "", out CellCellularBytesSent));

            sectionViews.Add(usageSection);

            //
            // Show all sections
            //
            for (int i = 0; i < sectionViews.Count; i++)
            {
                if (i > 0)
                {
                    detailsLayout.AddView(CreateAppDetailsSectionDivider(Context));
                }

                detailsLayout.AddView(sectionViews[i]);
            }

            row.AddView(detailsLayout);

            // Add on click handler for phone related numbers
            List<TextView> phoneNumberCells = new List<TextView>();
            // The phone number, voice mail, IMEI and MEID cells are the values that depend on the
            // read phone state permission.
            phoneNumberCells.Add(CellCellularPhoneNumber);
            phoneNumberCells.Add(CellCellularVoiceMailNumber);
            phoneNumberCells.AddRangeSafe(CellCellularSimImeis);
            phoneNumberCells.AddRangeSafe(CellCellularSimMeids);
            // Tapping any of these cells asks for the read phone state permission, showing the
            // rationale string. The activity passed is null when Context is not a MainApplication
            // or it has no current activity.
            phoneNumberCells.ForEach(o => o.Click += (sender, e) => { PermissionUtilities.AskForPermission((Context as MainApplication)?.ActivityLifecycleHandler?.CurrentActivity, PermissionUtilities.REQUEST_CODE_PERMISSION_READ_PHONE_STATE, Android.Manifest.Permission.ReadPhoneState, Context.Resources.GetString(Resource.String.permissionrationale_message)); });

            return row;
        }

        /// <summary>
        /// A single button that opens the system wireless settings screen.
        /// </summary>
        private TableLayout CreateCellularDetailsOperations()
        {
            TableLayout section = CreateAppDetailsSectionTable(Context, null, null);

            TableRow operationsRow = new TableRow(Context);

            ImageButton openWirelessSettingsButton = new ImageButton(Context);
            openWirelessSettingsButton.SetColorFilter(Color.SlateGray);
            openWirelessSettingsButton.SetImageResource(Resource.Drawable.ic_settings_applications_black_24dp);
            openWirelessSettingsButton.Click += (sender, e) => { OpenWirelessSettings(); };
            operationsRow.AddView(openWirelessSettingsButton);

            section.AddView(operationsRow);

            return section;
        }

        /// <summary>
        /// Current connection section with the same header, details and dividers structure as the
        /// others. It has no operations bar.
        /// </summary>
        private View CreateCurrentConnectionView()
        {
            TableRow currentConnectionRow = CreateIconHeaderRow(Context,
                Context.GetDrawable(Resource.Drawable.internet_black_36dp), null, "Current Connection");

            // This section starts expanded, so its header gets the highlighted background right
            // away.
            if (SectionCurrentConnection.Expanded)
            {
                currentConnectionRow.SetBackgroundColor(new Color(Context.GetColorWrapper(Resource.Color.appDetailsBackground)));
            }

            TableRow currentConnectionDetailsRow = CreateCurrentConnectionDetailsView();

            currentConnectionRow.Click += (sender, e) =>
                { OnSectionClick(SectionCurrentConnection, currentConnectionRow, currentConnectionDetailsRow); };

            TableLayout tableLayout = new TableLayout(Context);
            tableLayout.SetColumnStretchable(1, true);
            tableLayout.AddView(CreateAppDividerTop(Context));
            tableLayout.AddView(currentConnectionRow);
            tableLayout.AddView(currentConnectionDetailsRow);
            tableLayout.AddView(CreateAppDividerBottom(Context));

            return tableLayout;
        }

        /// <summary>
        /// Builds the basic and usage tables for the current connection. With only two tables, the
        /// loop below inserts a single divider.
        /// </summary>
        private TableRow CreateCurrentConnectionDetailsView()
        {
            TableRow row = CreateAppDetailsRow(Context);

            row.Visibility = SectionCurrentConnection.Expanded ? ViewStates.Visible : ViewStates.Gone;

            LinearLayout detailsLayout = new LinearLayout(Context).SetColSpan(2);
            detailsLayout.Orientation = Orientation.Vertical;

            // Starts empty, unlike the other sections, because there is no operations table to put
            // first.
            List<TableLayout> sectionViews = new List<TableLayout>();

            //
            // Basic
            //
            TableLayout basicSection = CreateAppDetailsSectionTable(Context, "Basic information", 1);

            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "IP address", "", out CellCurrentConnectionPrivateV4Ip));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "IPv6 address", "", out CellCurrentConnectionPrivateV6Ip));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Public IP address", "", out CellCurrentConnectionPublicIp));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Interface", "", out CellCurrentConnectionInterfaces));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "ASN", "", out CellCurrentConnectionGeolocationAsn));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "ISP", "", out CellCurrentConnectionGeolocationIsp));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Location", "", out CellCurrentConnectionGeolocationLocation));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Position", "", out CellCurrentConnectionGeolocationPositioning));
            // Tapping the position value opens the last fetched coordinates in a map. The handler
            // reads the snapshot at click time, not at build time.
            CellCurrentConnectionGeolocationPositioning.Click += (sender, e) => {OnPositionClick(); };
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "DNS servers", "", out CellCurrentConnectionDnsServers));

            sectionViews.Add(basicSection);

            //
            // Usage
            //
            TableLayout usageSection =
                CreateAppDetailsSectionTable(Context, "Total usage (since boot)", 1);

            AddDataRow(Context, usageSection,
                CreateDataRow(Context, "Data received", "", out CellCurrentConnectionBytesReceived));
            AddDataRow(Context, usageSection,
                CreateDataRow(Context, "Data sent", "", out CellCurrentConnectionBytesSent));

            sectionViews.Add(usageSection);

            //
            // Show all sections
            //
            for (int i = 0; i < sectionViews.Count; i++)
            {
                if (i > 0)
                {
                    detailsLayout.AddView(CreateAppDetailsSectionDivider(Context));
                }

                detailsLayout.AddView(sectionViews[i]);
            }

            row.AddView(detailsLayout);

            return row;
        }

        /// <summary>
        /// Bluetooth section wrapper. It follows the same pattern, with the settings operations
        /// first in its details.
        /// </summary>
        private View CreateBluetoothView(AllNetworkInfo allNetworkInformation)
        {
            TableRow bluetoothRow = CreateIconHeaderRow(Context,
                Context.GetDrawable(Resource.Drawable.ic_bluetooth_black_36dp), null, "Bluetooth");

            if (SectionBluetooth.Expanded)
            {
                bluetoothRow.SetBackgroundColor(new Color(Context.GetColorWrapper(Resource.Color.appDetailsBackground)));
            }

            TableRow bluetoothDetailsRow = CreateBluetoothDetailsView(allNetworkInformation);

            bluetoothRow.Click += (sender, e) => { OnSectionClick(SectionBluetooth, bluetoothRow, bluetoothDetailsRow); };

            TableLayout tableLayout = new TableLayout(Context);
            tableLayout.SetColumnStretchable(1, true);
            tableLayout.AddView(CreateAppDividerTop(Context));
            tableLayout.AddView(bluetoothRow);
            tableLayout.AddView(bluetoothDetailsRow);
            tableLayout.AddView(CreateAppDividerBottom(Context));

            return tableLayout;
        }

        /// <summary>
        /// Builds the Bluetooth basic table and the known devices table. The per-device rows are
        /// added by UpdateUI, not here.
        /// </summary>
        private TableRow CreateBluetoothDetailsView(AllNetworkInfo allNetworkInformation)
        {
            TableRow row = CreateAppDetailsRow(Context);

            row.Visibility = SectionBluetooth.Expanded ? ViewStates.Visible : ViewStates.Gone;

            LinearLayout detailsLayout = new LinearLayout(Context).SetColSpan(2);
            detailsLayout.Orientation = Orientation.Vertical;

            List<TableLayout> sectionViews = new List<TableLayout>
            {
                CreateBluetoothDetailsOperations()
            };

            //
            // Basic
            //
            TableLayout basicSection = CreateAppDetailsSectionTable(Context, "Basic information", 1);

            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Available", "", out CellBluetoothAvailable));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Enabled", "", out CellBluetoothEnabled));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "State", "", out CellBluetoothState));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Scan mode", "", out CellBluetoothScanMode));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Device name", "", out CellBluetoothName));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "MAC address", "", out CellBluetoothMacAddress));
            AddDataRow(Context, basicSection,
                CreateDataRow(Context, "Vendor", "", out CellBluetoothVendor));

            sectionViews.Add(basicSection);

            //
            // Bonded
            //
            TableBluetoothBondedDevices = CreateAppDetailsSectionTable(Context, "Known devices", 1);

            // At build time the known devices table holds only its title and the count row.
            // UpdateUI appends device blocks after them.
            AddDataRow(Context, TableBluetoothBondedDevices,
                CreateDataRow(Context, "Count", "", out CellBluetoothBondedDevicesCount));

            sectionViews.Add(TableBluetoothBondedDevices);

            //
            // Show all sections
            //
            for (int i = 0; i < sectionViews.Count; i++)
            {
                if (i > 0)
                {
                    detailsLayout.AddView(CreateAppDetailsSectionDivider(Context));
                }

                detailsLayout.AddView(sectionViews[i]);
            }

            row.AddView(detailsLayout);

            return row;
        }

        /// <summary>
        /// A single button that opens the system Bluetooth settings screen.
        /// </summary>
        private TableLayout CreateBluetoothDetailsOperations()
        {
            TableLayout section = CreateAppDetailsSectionTable(Context, null, null);

            TableRow operationsRow = new TableRow(Context);

            ImageButton openBluetoothSettingsButton = new ImageButton(Context);
            openBluetoothSettingsButton.SetColorFilter(Color.SlateGray);
            openBluetoothSettingsButton.SetImageResource(Resource.Drawable.ic_settings_applications_black_24dp);
            openBluetoothSettingsButton.Click += (sender, e) => { OpenBluetoothSettings(); };
            operationsRow.AddView(openBluetoothSettingsButton);

            section.AddView(operationsRow);

            return section;
        }

        /// <summary>
        /// Header click handler shared by all four sections. It flips the stored state, shows or
        /// hides the details row, recolours the header, then redraws from the current snapshot
        /// without loading new data.
        /// </summary>
        private void OnSectionClick(ExpandableSection expandableSection, View headerRow, View detailsSection)
        {
            // toggle section
            expandableSection.Expanded = !expandableSection.Expanded;

            // update UI
            detailsSection.Visibility = expandableSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
            // Collapsed headers go back to plain white, and expanded ones use the same details
            // background as at build time.
            headerRow.SetBackgroundColor(expandableSection.Expanded ? new Color(Context.GetColorWrapper(Resource.Color.appDetailsBackground)) : Color.White);

            // update data
            UpdateUI(false);
        }

        /// <summary>
        /// Opens the last fetched geolocation in a map. It does nothing when no snapshot exists yet
        /// or either coordinate is missing.
        /// </summary>
        private void OnPositionClick()
        {
            // try to open the internal geo locations values in an external map link
            float? latitude = LatestFetchedAllNetworkInformation?.CurrentNetworkInformation?.GeolocationLatitude;
            float? longitude = LatestFetchedAllNetworkInformation?.CurrentNetworkInformation?.GeolocationLongitude;
            // Both coordinates must be present, because the nullable floats are cast to float in
            // the call below.
            if((longitude != null) && (latitude != null))
            {
                try
                {
                    // Exceptions from opening the map, for example when no app can handle the
                    // link, are swallowed so the tap has no effect.
                    WebUtilities.OpenMapLink(Context, (float)latitude, (float)longitude);
                }
                catch(Exception)
                {
                    // intentionally ignored
                }
            }
        }
        /// <summary>
        /// Writes snapshot values into the cells of each section that is expanded, or of every
        /// section when force is true. Collapsed sections keep whatever text they last showed.
        /// Every read uses null-conditional access, so a missing snapshot or sub-object turns into
        /// null, "No" or an empty value.
        /// </summary>
        private void UpdateUI(bool force)
        {
            // Reads the property once into a local, so all sections in this pass use the same
            // snapshot.
            AllNetworkInfo networkInformation = LatestFetchedAllNetworkInformation;
            // Checked once per pass and passed to the overloads that write phone state values.
            bool hasPhoneStatePermission = PermissionUtilities.HasPermission(Context, Android.Manifest.Permission.ReadPhoneState);

            #region Wifi

            // force overrides the expanded state. Export relies on this to fill collapsed sections
            // as well.
            if (SectionWifi.Expanded || force)
            {
                // Missing Wi‑Fi information counts as disabled, which leaves the signal strength
                // cell empty.
                bool wifiEnabled = networkInformation?.WifiInformation?.IsEnabled ?? false;
                SetValueCellValue(CellWifiAvailable, networkInformation?.WifiInformation?.IsAvailable == true ? "Yes" : "No");
                SetValueCellValue(CellWifiConnected, networkInformation?.WifiInformation?.IsConnected == true ? "Yes" : "No");
                SetValueCellValue(CellWifiSsid, networkInformation?.WifiInformation?.Ssid);
                SetValueCellValue(CellWifiBssid, networkInformation?.WifiInformation?.Bssid);
                SetValueCellValue(CellWifiSsidHidden, networkInformation?.WifiInformation?.IsSsidHidden == true ? "Yes" : "No");
                SetValueCellValue(CellWifiWapVendor, MacVendorUtilities.MapMacAddressToVendor(networkInformation?.WifiInformation?.Bssid));
                SetValueCellValue(CellWifiSecurityMode, networkInformation?.WifiInformation?.SecurityType);
                // A channel of 0 or less, or none at all, shows as null instead of 0.
                SetValueCellValue(CellWifiChannel, networkInformation?.WifiInformation?.Channel > 0 ? networkInformation?.WifiInformation?.Channel.ToString() : null);
                // Shown only while Wi‑Fi is enabled, with "-" for each missing part. For example,
                // −62 dBm with no level gives "-62 dBm, -%".
                SetValueCellValue(CellWifiSignalStrength, wifiEnabled
                    ? $"{networkInformation?.WifiInformation?.SignalStrength?.ToString() ?? "-"} dBm, {networkInformation?.WifiInformation?.SignalStrengthLevel?.ToString() ?? "-"}%"
                    : null);
                // A speed of 0 or less, or no value, shows "-", whereas channel and byte counters
                // show null in the same case.
                SetValueCellValue(CellWifiSpeedMbps, networkInformation?.WifiInformation?.SpeedMbps > 0 ? $"{networkInformation?.WifiInformation?.SpeedMbps} Mbps" : "-");
                SetValueCellValue(CellWifiFrequencyMhz, NetworkUtilities.BeautifyFrequency(networkInformation?.WifiInformation?.FrequencyMhz));
                SetValueCellValue(CellWifiMac, networkInformation?.WifiInformation?.Addresses?.MacAddress);
                SetValueCellValue(CellWifiVendor, MacVendorUtilities.MapMacAddressToVendor(networkInformation?.WifiInformation?.Addresses?.MacAddress));

                // Each address is appended with a line break, and Trim below removes the final
                // one. Two addresses a and b give "a\nb".
                StringBuilder ipV4Addresses = new StringBuilder(1024);
                StringBuilder ipV6Addresses = new StringBuilder(1024);

                if(networkInformation?.WifiInformation?.Addresses != null)
                {
                    foreach(string ipV4Address in networkInformation?.WifiInformation?.Addresses.IpV4Addresses)
                    {
                        ipV4Addresses.AppendLine(ipV4Address);
                    }

                    foreach(string ipV6Address in networkInformation?.WifiInformation?.Addresses.IpV6Addresses)
                    {
                        ipV6Addresses.AppendLine(ipV6Address);
                    }
                }

                // When Addresses is null, both builders stay empty and the cells get empty
                // strings.
                SetValueCellValue(CellWifiIpV4Addresses, ipV4Addresses.ToString().Trim());
                SetValueCellValue(CellWifiIpV6Addresses, ipV6Addresses.ToString().Trim());
                SetValueCellValue(CellWifiDhcpServer, networkInformation?.WifiInformation?.DhcpInformation?.ServerIpv4Address);
                SetValueCellValue(CellWifiDhcpClient, networkInformation?.WifiInformation?.DhcpInformation?.ClientIp4Address);
                SetValueCellValue(CellWifiDhcpGateway, networkInformation?.WifiInformation?.DhcpInformation?.GatewayIpv4Address);
                SetValueCellValue(CellWifiDhcpDnsServers, $"{(networkInformation?.WifiInformation?.DhcpInformation?.DnsIpv4Addresses != null ? string.Join(System.Environment.NewLine, networkInformation.WifiInformation.DhcpInformation.DnsIpv4Addresses) : "")}{System.Environment.NewLine}{(networkInformation?.WifiInformation?.DhcpInformation?.DnsIpv6Addresses != null ? string.Join(System.Environment.NewLine, networkInformation.WifiInformation.DhcpInformation.DnsIpv6Addresses) : "")}".Trim());
                SetValueCellValue(CellWifiDhcpNetmask, networkInformation?.WifiInformation?.DhcpInformation?.NetMask);
                // Byte counters show only when greater than 0. Zero or missing values leave the
                // cell null.
                SetValueCellValue(CellWifiBytesReceived, networkInformation?.WifiInformation?.BytesReceived > 0 ? NumberUtilities.BytesToString((long)(networkInformation?.WifiInformation).BytesReceived) : null);
                SetValueCellValue(CellWifiBytesSent, networkInformation?.WifiInformation?.BytesSent > 0 ? NumberUtilities.BytesToString((long)(networkInformation?.WifiInformation).BytesSent) : null);

                string dhcpLease = "";

                // A lease of 0 or less, or no lease data, keeps dhcpLease as an empty string.
                if(networkInformation?.WifiInformation?.DhcpInformation?.LeaseSeconds > 0)
                {
                    // TimeSpan splits the lease into whole days plus an hours, minutes and seconds
                    // part below one day.
                    TimeSpan timeSpan = TimeSpan.FromSeconds(networkInformation.WifiInformation.DhcpInformation.LeaseSeconds);

                    int days = timeSpan.Days;
                    // hasTime is false for whole days, so 86400 seconds shows only "1 day" with no
                    // 00:00:00.
                    bool hasTime = (timeSpan.Hours > 0) || (timeSpan.Minutes > 0) || (timeSpan.Seconds > 0);

                    // Examples: 90000 gives "90000 sec. (1 day, 01:00:00)", 172800 gives "172800
                    // sec. (2 days)", 3600 gives "3600 sec. (01:00:00)". The comma appears only
                    // when both a day count and a time part are shown.
                    dhcpLease = $"{networkInformation.WifiInformation.DhcpInformation.LeaseSeconds} sec. ({(days > 0 ? $"{days} {(days <= 1 ? "day" : "days")}" : "")}{(days > 0 && hasTime ? ", " : "")}{(hasTime ? $"{timeSpan:hh\\:mm\\:ss}" : "")})";
                }

                SetValueCellValue(CellWifiDhcpLease, dhcpLease);
            }

            #endregion Wifi

            #region Cellular

            // Cellular values. Yes/No fields compare with true, so a missing value shows "No".
            if (SectionCellular.Expanded || force)
            {
                bool cellularAvailable = networkInformation?.CellularInformation.IsAvailable ?? false;
                SetValueCellValue(CellCellularAvailable, cellularAvailable ? "Yes" : "No");
                SetValueCellValue(CellCellularConnected, networkInformation?.CellularInformation?.IsConnected == true ? "Yes" : "No");
                SetValueCellValue(CellCellularRoaming, networkInformation?.CellularInformation?.IsRoaming == true ? "Yes" : "No");
                SetValueCellValue(CellCellularFailover, networkInformation?.CellularInformation?.IsFailover == true ? "Yes" : "No");
                // A missing network type or phone type falls back to 0 before the cast to the
                // Android enum and the string mapping.
                SetValueCellValue(CellCellularNetworkType, Utilities.NetUtilities.NetworkTypeToString((Android.Telephony.NetworkType)(networkInformation?.CellularInformation?.NetworkType ?? 0)));
                SetValueCellValue(CellCellularNetworkOperator, networkInformation?.CellularInformation?.NetworkOperator);
                SetValueCellValue(CellCellularPhoneType, Utilities.NetUtilities.PhoneTypeToString((Android.Telephony.PhoneType)(networkInformation?.CellularInformation?.PhoneType ?? 0)));
                // This overload also receives Context and the permission flag, and is used for
                // every value that needs read phone state.
                SetValueCellValue(Context, CellCellularPhoneNumber, hasPhoneStatePermission, networkInformation?.CellularInformation?.PhoneNumber);
                SetValueCellValue(Context, CellCellularVoiceMailNumber, hasPhoneStatePermission, networkInformation?.CellularInformation?.VoiceMailNumber);
                SetValueCellValue(CellCellularMccMnc, networkInformation?.CellularInformation?.NetworkMccMnc);
                SetValueCellValue(CellCellularExtraInfo, networkInformation?.CellularInformation?.ExtraInfo);

                // The loop bound comes from the cells built from the first snapshot. A later
                // snapshot with more SIMs is cut off at that count, and one with fewer leaves the
                // extra slots with null values.
                int numSims = CellCellularSimStates.Count;
                for(int i = 0; i < numSims; i++)
                {
                    // The count is checked first, so ElementAt is never called past the end of the
                    // SIM list.
                    var sim = networkInformation?.CellularInformation?.Sims?.Count > i ? networkInformation?.CellularInformation?.Sims?.ElementAt(i) : null;
                    // With no SIM data, state 0 is mapped to text while the other fields get null.
                    SetValueCellValue(CellCellularSimStates[i], Utilities.NetUtilities.SimStateToString(sim?.SimState ?? 0));
                    SetValueCellValue(CellCellularSimOperators[i], sim?.Operator);
                    SetValueCellValue(CellCellularSimMccMncs[i], sim?.MccMnc);
                    SetValueCellValue(Context, CellCellularSimImeis[i], hasPhoneStatePermission, sim?.Imei);
                    SetValueCellValue(Context, CellCellularSimMeids[i], hasPhoneStatePermission, sim?.Meid);
                }

                SetValueCellValue(CellCellularMac, networkInformation?.CellularInformation?.Addresses?.MacAddress);
                SetValueCellValue(CellCellularVendor, MacVendorUtilities.MapMacAddressToVendor(networkInformation?.CellularInformation?.Addresses?.MacAddress));

                StringBuilder ipV4Addresses = new StringBuilder(1024);
                StringBuilder ipV6Addresses = new StringBuilder(1024);

                if(networkInformation?.CellularInformation?.Addresses != null)
                {
                    foreach(string ipV4Address in networkInformation?.CellularInformation?.Addresses.IpV4Addresses)
                    {
                        ipV4Addresses.AppendLine(ipV4Address);
                    }

                    foreach(string ipV6Address in networkInformation?.CellularInformation?.Addresses.IpV6Addresses)
                    {
                        ipV6Addresses.AppendLine(ipV6Address);
                    }
                }

                SetValueCellValue(CellCellularIpV4Addresses, ipV4Addresses.ToString().Trim());
                SetValueCellValue(CellCellularIpV6Addresses, ipV6Addresses.ToString().Trim());
                SetValueCellValue(CellCellularDhcpDnsServers, $"{(networkInformation?.CellularInformation?.DhcpInformation?.DnsIpv4Addresses != null ? string.Join(System.Environment.NewLine, networkInformation.CellularInformation.DhcpInformation.DnsIpv4Addresses) : "")}{System.Environment.NewLine}{(networkInformation?.CellularInformation?.DhcpInformation?.DnsIpv6Addresses != null ? string.Join(System.Environment.NewLine, networkInformation.CellularInformation.DhcpInformation.DnsIpv6Addresses) : "")}".Trim());

                // Same rule as for Wi‑Fi: the counter is shown only when it is greater than 0.
                SetValueCellValue(CellCellularBytesReceived, (networkInformation?.CellularInformation?.BytesReceived > 0 ? NumberUtilities.BytesToString((long)(networkInformation?.CellularInformation).BytesReceived) : null));
                SetValueCellValue(CellCellularBytesSent, (networkInformation?.CellularInformation?.BytesSent > 0 ? NumberUtilities.BytesToString((long)(networkInformation?.CellularInformation).BytesSent) : null));
            }

            #endregion Cellular

            #region Current connection

            // Current connection values, combined across all address and DHCP entries of the
            // snapshot.
            if (SectionCurrentConnection.Expanded || force)
            {
                SetValueCellValue(CellCurrentConnectionPublicIp, networkInformation?.CurrentNetworkInformation?.PublicIP);
                SetValueCellValue(CellCurrentConnectionGeolocationIsp, networkInformation?.CurrentNetworkInformation?.GeolocationIsp);
                SetValueCellValue(CellCurrentConnectionGeolocationAsn, networkInformation?.CurrentNetworkInformation?.GeolocationAsn);
                SetValueCellValue(CellCurrentConnectionGeolocationLocation, networkInformation?.CurrentNetworkInformation?.GeolocationLocation);
                SetValueCellValue(CellCurrentConnectionGeolocationPositioning, networkInformation?.CurrentNetworkInformation?.GeolocationPositioning);
                
                // SelectMany flattens the IPv4 addresses of every interface into one list, one per
                // line. An interface with a null list adds nothing, and a null Addresses gives an
                // empty string.
                SetValueCellValue(CellCurrentConnectionPrivateV4Ip, string.Join(System.Environment.NewLine, networkInformation?.CurrentNetworkInformation?.Addresses?.SelectMany(o => o.IpV4Addresses ?? Enumerable.Empty<string>()) ?? new List<string>()).Trim());
                SetValueCellValue(CellCurrentConnectionPrivateV6Ip, string.Join(System.Environment.NewLine, networkInformation?.CurrentNetworkInformation?.Addresses?.SelectMany(o => o.IpV6Addresses ?? Enumerable.Empty<string>()) ?? new List<string>()).Trim());
                // One line per interface name, in the same order as the Addresses collection used
                // for the IP cells above.
                SetValueCellValue(CellCurrentConnectionInterfaces, string.Join(System.Environment.NewLine, networkInformation?.CurrentNetworkInformation?.Addresses?.Select(o => o.Name) ?? new List<string>()).Trim());
                // DNS servers from every DHCP entry: all IPv4 addresses first, then all IPv6, one
                // per line.
                SetValueCellValue(CellCurrentConnectionDnsServers, string.Join(System.Environment.NewLine, new List<string>().AddRangeSafe(networkInformation?.CurrentNetworkInformation?.DhcpInformations?.SelectMany(o => o.DnsIpv4Addresses)).AddRangeSafe(networkInformation?.CurrentNetworkInformation?.DhcpInformations?.SelectMany(o => o.DnsIpv6Addresses))).Trim());

                // Total counters for the current connection, shown only when greater than 0.
                SetValueCellValue(CellCurrentConnectionBytesReceived, (networkInformation?.CurrentNetworkInformation?.BytesReceived > 0 ? NumberUtilities.BytesToString((long)networkInformation?.CurrentNetworkInformation.BytesReceived) : null));
                SetValueCellValue(CellCurrentConnectionBytesSent, (networkInformation?.CurrentNetworkInformation?.BytesSent > 0 ? NumberUtilities.BytesToString((long)networkInformation?.CurrentNetworkInformation.BytesSent) : null));
            }

            #endregion Current connection

            #region Bluetooth

            // Bluetooth values. Availability shows IsSupported.
            if (SectionBluetooth.Expanded || force)
            {
                SetValueCellValue(CellBluetoothAvailable, networkInformation?.BluetoothInformation?.IsSupported == true ? "Yes" : "No");
                SetValueCellValue(CellBluetoothEnabled, networkInformation?.BluetoothInformation?.IsEnabled == true ? "Yes" : "No");
                SetValueCellValue(CellBluetoothName, networkInformation?.BluetoothInformation?.Name);
                SetValueCellValue(CellBluetoothMacAddress, networkInformation?.BluetoothInformation?.MacAddress);
                SetValueCellValue(CellBluetoothVendor, MacVendorUtilities.MapMacAddressToVendor(networkInformation?.BluetoothInformation?.MacAddress));
                // Scan mode and state are converted to text only when present. Otherwise the cell
                // gets null.
                SetValueCellValue(CellBluetoothScanMode, networkInformation?.BluetoothInformation?.ScanMode != null ? Utilities.NetUtilities.BluetoothScanModeToString(networkInformation.BluetoothInformation.ScanMode) : null);
                SetValueCellValue(CellBluetoothState, networkInformation?.BluetoothInformation?.State != null ? Utilities.NetUtilities.BluetoothStateToString(networkInformation.BluetoothInformation.State) : null);
                // A missing device list shows a count of "0".
                SetValueCellValue(CellBluetoothBondedDevicesCount, (networkInformation?.BluetoothInformation?.BondedDevices?.Count ?? 0).ToString());

                // The child count includes the title and count rows, so it has to be read before
                // anything is removed or added.
                int numRows = TableBluetoothBondedDevices.ChildCount;
                // Clears the device rows from a previous update before they are added again, so
                // repeated updates do not stack duplicates. It keeps the first two children and
                // the last one. For a table with 3 + 13 × 3 = 42 children (title, Count row and
                // its divider; per device a heading and six rows with their dividers), it removes
                // 39 views starting at index 2, and the last device's divider stays under Count.
                TableBluetoothBondedDevices.RemoveViews(2, numRows -  3);
                // Numbering restarts at 1 on every update, giving headings "Device #1", "Device
                // #2" and so on.
                int index = 0;
                foreach(var device in networkInformation?.BluetoothInformation?.BondedDevices ?? Enumerable.Empty<BluetoothKnownDevice>())
                {
                    index++;
                    // heading
                    TableBluetoothBondedDevices.AddView(CreateAppDetailsSectionHeading(Context, $"Device #{index}"));
                    AddDataRow(Context, TableBluetoothBondedDevices,
                    CreateDataRow(Context, "- Name", device.Name));
                    AddDataRow(Context, TableBluetoothBondedDevices,
                        CreateDataRow(Context, "- MAC address", device.MacAddress));
                    AddDataRow(Context, TableBluetoothBondedDevices,
                        CreateDataRow(Context, "- Vendor", MacVendorUtilities.MapMacAddressToVendor(device.MacAddress)));
                    AddDataRow(Context, TableBluetoothBondedDevices,
                        CreateDataRow(Context, "- State", Utilities.NetUtilities.BluetoothBondToString(device.State)));
                    AddDataRow(Context, TableBluetoothBondedDevices,
                        CreateDataRow(Context, "- Type", Utilities.NetUtilities.BluetoothDeviceTypeToString(device.DeviceType)));
                    // Device class is nullable, and without it the class row shows null.
                    AddDataRow(Context, TableBluetoothBondedDevices,
                        CreateDataRow(Context, "- Class", device.DeviceClass != null ? Utilities.NetUtilities.BluetoothDeviceClassToString(device.DeviceClass.Value) : null));
                }
            }

            #endregion Bluetooth
        }

        /// <summary>
        /// Called by the host. It does nothing before the initial load, and while the tab is
        /// inactive unless forced.
        /// </summary>
        public override void Update(bool force)
        {
            // Without the HasInitialDataLoaded check, UpdateUI could run before
            // OnInitialDataLoaded has assigned the cell fields.
            if(HasInitialDataLoaded && ((IsActive || force)))
            {
                RefreshInternal(force);
            }
        }

        /// <summary>
        /// Reloads and redraws. force is used both as the blocking flag for the loader and as
        /// UpdateUI's flag to fill every section.
        /// </summary>
        public void RefreshInternal(bool force)
        {
            // The callback stores the new snapshot before UpdateUI reads it, so the cells and
            // OnPositionClick see the same data.
            NetworkInformation.LoadInitialData(force, () => {LatestFetchedAllNetworkInformation = NetworkInformation.GetAllNetworkInfo(); UpdateUI(force); });
        }

        /// <summary>
        /// Base refresh first, then a non-forced reload, which fills only the expanded sections.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            if(HasInitialDataLoaded && IsActive)
            {
                // Not forced, so collapsed sections keep their old text until they are expanded or
                // exported.
                RefreshInternal(false);
            }
        }

        /// <summary>
        /// Starts the system wireless settings screen. Any exception, such as a missing screen, is
        /// swallowed.
        /// </summary>
        private void OpenWirelessSettings()
        {
            try
            {
                using Intent intent = new Intent();
                intent.SetAction("android.settings.WIRELESS_SETTINGS");
                // NewTask is required to start an activity from a Context that is not an Activity,
                // which Context here may be.
                intent.AddFlags(ActivityFlags.NewTask);

                // The using declaration disposes the Java intent wrapper at the end of the try
                // block, after the start call.
                Context.StartActivity(intent);
            }
            catch(Exception)
            {
                // intentionally ignored
            }
        }

        /// <summary>
        /// Same pattern as OpenWirelessSettings, for the Wi‑Fi settings screen.
        /// </summary>
        private void OpenWifiSettings()
        {
            try
            {
                using Intent intent = new Intent();
                intent.SetAction("android.settings.WIFI_SETTINGS");
                intent.AddFlags(ActivityFlags.NewTask);

                Context.StartActivity(intent);
            }
            catch(Exception)
            {
                // intentionally ignored
            }
        }

        /// <summary>
        /// Same pattern, for the Wi‑Fi IP settings screen.
        /// </summary>
        private void OpenWifiIpSettings()
        {
            try
            {
                using Intent intent = new Intent();
                intent.SetAction("android.settings.WIFI_IP_SETTINGS");
                intent.AddFlags(ActivityFlags.NewTask);

                Context.StartActivity(intent);
            }
            catch(Exception)
            {
                // intentionally ignored
            }
        }

        /// <summary>
        /// Same pattern, for the Bluetooth settings screen.
        /// </summary>
        private void OpenBluetoothSettings()
        {
            try
            {
                using Intent intent = new Intent();
                intent.SetAction("android.settings.BLUETOOTH_SETTINGS");
                intent.AddFlags(ActivityFlags.NewTask);

                Context.StartActivity(intent);
            }
            catch(Exception)
            {
                // intentionally ignored
            }
        }

        /// <summary>
        /// Builds an export page from the current views, after a forced reload so that collapsed
        /// sections are written too.
        /// </summary>
        public override Page Export()
        {
            base.Export();

            // Requests a blocking load and forces UpdateUI to fill all four sections. Without
            // this, collapsed sections would keep stale or empty text in the export.
            RefreshInternal(true);

            // The page is built from the views in DataView, not from the snapshot itself.
            Page page = DataExportUtilities.ExportMultiTable(Caption, DataView);

            // Assign icons to sections
            page.Sections[0].IconResourceId = Resource.Raw.internet_black_36dp;
            // The indexes follow the order used when adding to DataView in OnInitialDataLoaded:
            // current connection, Wi‑Fi, cellular, Bluetooth. Changing that order means changing
            // these indexes too.
            page.Sections[1].IconResourceId = Resource.Raw.ic_wifi_black_36dp;
            page.Sections[2].IconResourceId = Resource.Raw.cellular_black_36dp;
            page.Sections[3].IconResourceId = Resource.Raw.ic_bluetooth_black_36dp;

            return page;
        }

        #endregion Methods
    }
}
