/*
 * User control whose two radio buttons choose between bootloader and application mode, exposed
 * through SelectedMode.
 */
using System;
using System.Windows.Forms;

namespace AlmeLin.UserControls
{
    public partial class IEDModeView : UserControl
    {
        public enum IEDMode
        {
            Bootloader,
            Application
        }

        public IEDModeView()
        {
            InitializeComponent();
        }

        public IEDMode SelectedMode
        {
            get
            {
                if (radioButtonBootloader.Checked)
                {
                    return IEDMode.Bootloader;
                }
                else if (radioButtonApplication.Checked)
                {
                    return IEDMode.Application;
                }
                else
                {
                    // Only reached if neither button is checked; the designer starts with
                    // Bootloader checked.
                    throw new Exception("Nothing selected!");
                }
            }
            set
            {
                // Checking one button unchecks the other because they share a container. Values
                // outside the two enum members leave the selection unchanged.
                switch (value)
                {
                    case IEDMode.Bootloader:
                        radioButtonBootloader.Checked = true;
                        break;
                    case IEDMode.Application:
                        radioButtonApplication.Checked = true;
                        break;
                }
            }
        }
    }
}
