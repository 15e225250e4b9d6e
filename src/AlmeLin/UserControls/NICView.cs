/*
 * Lets the user pick an active network interface and shows its details in a read-only grid.
 * FillNICComboBox binds the combo to every interface that is up, supports IPv4 and is not
 * loopback. The selection handler wraps the chosen interface in a NIC, publishes it as SelectedNIC
 * and binds five name/value rows to the grid. The InitializeNICManagement overloads refill the
 * list and can preselect an interface by name, while SetEnabled and DetailsControl switch the
 * group boxes. Each of these calls UpdateNICManagementUI, which only recolors the grid, to match
 * the grid's look to its state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlmeLin.Network;
using System.Net.NetworkInformation;
using AlmeLin.Logging.Interfaces;
using AlmeLin.Logging;

namespace AlmeLin.UserControls
{
    public partial class NICView : UserControl
    {
        public NICView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Black text with a single border marks the grid as active; light gray text with no border
        /// marks it as inactive.
        /// </summary>
        private void UpdateNICManagementUI(bool nicSelected)
        {
            var foregroundColor = nicSelected ? Color.Black : Color.LightGray;
            var borderStyle = nicSelected ? BorderStyle.FixedSingle : BorderStyle.None;

            this.dataGridViewNICDetails.ColumnHeadersDefaultCellStyle.ForeColor = foregroundColor;
            this.dataGridViewNICDetails.DefaultCellStyle.ForeColor = foregroundColor;
            this.dataGridViewNICDetails.BorderStyle = borderStyle;
        }

        /// <summary>
        /// Set only by the selection handler; null until an interface has been selected.
        /// </summary>
        public NIC SelectedNIC { get; private set; }

        private void FillNICComboBox()
        {
            List<NetworkInterface> validNetworkInterfaces = new List<NetworkInterface>();

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if ((nic.OperationalStatus == OperationalStatus.Up) && (nic.Supports(NetworkInterfaceComponent.IPv4)) && (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                {
                    validNetworkInterfaces.Add(nic);
                }
            }

            // The list is rebuilt on every call, so the choices reflect the interfaces that are up
            // at that moment. DisplayMember shows each interface by its Name.
            this.comboBoxNIC.DataSource = validNetworkInterfaces;
            this.comboBoxNIC.DisplayMember = "Name";
        }

        public void InitializeNICManagement()
        {
            FillNICComboBox();
            // Always shows the grid as active, whether or not an interface ends up selected.
            this.UpdateNICManagementUI(true);
            this.dataGridViewNICDetails.CurrentCell = null;
        }

        public void InitializeNICManagement(string selectNIC)
        {
            FillNICComboBox();

            bool foundNIC = false;
            if (!string.IsNullOrEmpty(selectNIC))
            {
                // Matches the exact Name. The grid looks inactive when selectNIC is empty or no
                // interface has that name.
                foreach (NetworkInterface nic in this.comboBoxNIC.Items)
                {
                    if (nic.Name == selectNIC)
                    {
                        this.comboBoxNIC.SelectedItem = nic;
                        foundNIC = true;
                        break;
                    }
                }
            }

            this.UpdateNICManagementUI(foundNIC);
            this.dataGridViewNICDetails.CurrentCell = null;
        }


        public void InitializeNICManagement(string selectNIC, bool keepForeColors)
        {
            FillNICComboBox();

            // When keepForeColors is true, the grid keeps looking active even without a match;
            // when false, this behaves like the one-argument overload.
            bool foundNIC = keepForeColors;
            if (!string.IsNullOrEmpty(selectNIC))
            {
                foreach (NetworkInterface nic in this.comboBoxNIC.Items)
                {
                    if (nic.Name == selectNIC)
                    {
                        this.comboBoxNIC.SelectedItem = nic;
                        foundNIC = true;
                        break;
                    }
                }
            }

            this.UpdateNICManagementUI(foundNIC);
            this.dataGridViewNICDetails.CurrentCell = null;
        }

        public void SetEnabled(bool enabled)
        {
            this.groupBoxNIC.Enabled = enabled;
            this.groupBoxNICDetails.Enabled = enabled;
            this.UpdateNICManagementUI(enabled);
            // Clearing CurrentCell removes the grid's highlighted cell, so no row looks selected.
            this.dataGridViewNICDetails.CurrentCell = null;
        }

        public void UnselectCurrentCell()
        {
            this.dataGridViewNICDetails.CurrentCell = null;
        }

        public void DetailsControl(bool enabled)
        {
            // Unlike SetEnabled, this leaves the interface combo box's enabled state as it is.
            this.groupBoxNICDetails.Enabled = enabled;
            this.UpdateNICManagementUI(enabled);
        }

        ILogger _logger = LoggingManager.GetLogger(typeof(NICView));

        private void comboBoxNIC_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                NetworkInterface nic = this.comboBoxNIC.SelectedItem as NetworkInterface;
                NIC wrapper = new NIC(nic);

                this.SelectedNIC = wrapper;

                List<NICDetail> details = new List<NICDetail>();
                NICDetail d = null;

                d = new NICDetail("Description", wrapper.Description);
                details.Add(d);

                d = new NICDetail("Pysical Address", wrapper.MAC);
                details.Add(d);

                d = new NICDetail("IPv4 Address / Subnet mask pair(s)", wrapper.NICIPWrappersToString);
                details.Add(d);

                d = new NICDetail("Default Gateway", wrapper.DefaultGatewayToString);
                details.Add(d);

                d = new NICDetail("DHCP Enabled", wrapper.DHCPEnableToString);
                details.Add(d);

                this.dataGridViewNICDetails.DataSource = details;

                this.dataGridViewNICDetails.AutoResizeColumn(0);
                // The first column is sized to fit its labels, and the second takes the remaining
                // width.
                this.dataGridViewNICDetails.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                this.dataGridViewNICDetails.BackgroundColor = SystemColors.Control;

                this.dataGridViewNICDetails.CurrentCell = null;
            }
            catch (Exception ex)
            {
                // Any error while reading or showing the interface is logged rather than thrown
                // out of the event handler.
                LoggerReporter.LogError(_logger, ex.Message, ex);
            }
        }
    }
}
