/*
 * Combo box that filters mouse-wheel messages in WndProc. Wheel scrolling can be turned off
 * entirely, or whenever the pointer is not over the control, and each forwarded wheel message is
 * clamped to one notch and throttled by a short timer. Mouse move and leave, and drop-down open
 * and close, set the flags WndProc reads to decide whether a wheel message reaches the base
 * control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Utilities
{
    public class ExComboBox : ComboBox
    {
        private const int WM_MOUSEWHEEL = 0x020A;

        /// <summary>
        /// When true (the default), the closed box ignores the wheel unless the pointer has moved
        /// over it since it last left.
        /// </summary>
        private bool _NotOnCursorDisabled = true;
        private bool _AlwaysScrollDisabled = false;
        private bool _OnCursorFlag = false;
        private bool _DropDownFlag = false;
        private Timer _Timer = new Timer();
        private IContainer components;

        public bool NotOnCursorDisabled
        {
            get { return _NotOnCursorDisabled; }
            set { _NotOnCursorDisabled = value; }
        }
        public bool AlwaysScrollDisabled
        {
            get { return _AlwaysScrollDisabled; }
            set { _AlwaysScrollDisabled = value; }
        }

        public ExComboBox()
        {
            InitializeComponent();

            // After a wheel message is forwarded the timer runs for one 5 ms tick, and wheel
            // messages arriving meanwhile are dropped.
            _Timer.Interval = 5;
            _Timer.Tick += new EventHandler(_Timer_Tick);
        }
        private void _Timer_Tick(object sender, EventArgs e)
        {
            // A single tick disables the timer, which reopens the wheel.
            _Timer.Enabled = false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            _OnCursorFlag = true;
            base.OnMouseMove(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            _OnCursorFlag = false;
            base.OnMouseLeave(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            _DropDownFlag = true;
       		base.OnDropDown(e);
        }

		protected override void OnDropDownClosed(EventArgs e)
		{
            _OnCursorFlag = false;
            _DropDownFlag = false;
			base.OnDropDownClosed(e);
		}

        protected override void WndProc(ref Message m)
        {
            if (m.Msg != WM_MOUSEWHEEL)
            {
                base.WndProc(ref m);
                return;
            }

            // Wheel messages failing these checks never reach the base control, so nothing
            // scrolls.
            if (!_Timer.Enabled && !_AlwaysScrollDisabled)
            {
                // An open drop-down list gets the wheel message unchanged, so the list scrolls at
                // its normal speed.
                if (_DropDownFlag)
                {
                    base.WndProc(ref m);
                    return;
                }

                if (_OnCursorFlag || !_NotOnCursorDisabled)
                {
                    _Timer.Enabled = true;

                    // The low word of WParam holds the key state and the high word the signed
                    // wheel delta.
                    long lw = (long)m.WParam & 65535L;
                    long hw = (short)((long)m.WParam >> 16);

                    // Any delta becomes one notch; a fast turn reporting 360 is sent on as 120,
                    // moving the selection one item.
                    if (hw > 0)
                    {
                        // Multiplying by 65536 puts 120 back into the high word before the key
                        // state is ORed in.
                        hw = 120 * 65536;
                    }
                    else if (hw < 0)
                    {
                        hw = -120 * 65536;
                    }

                    m.WParam = (IntPtr)(lw | hw);
                    base.WndProc(ref m);
                }
            }
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            { components.Dispose(); }
            if (disposing) _Timer.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
