// Stand-in for Office's command bars (Microsoft.Office.Core in office.dll: CommandBars, CommandBar,
// CommandBarControls, CommandBarButton, CommandBarPopup), which are not served here. The host that owns
// a CommandBars shows them and learns of every change through the Changed event (a stand-in hook);
// Execute raises Click as Office does: on every button that has the clicked one's Tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Office.Core
{
    public enum MsoControlType
    {
        msoControlButton = 1,
        msoControlPopup = 10
    }

    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }

    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonWrapCaption = 14,
        msoButtonIconAndWrapCaptionBelow = 15
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars : IEnumerable
    {
        internal readonly List<CommandBar> Bars = new List<CommandBar>();

        /// <summary>Stand-in hook: the host creates the collection with its built-in menu bar.</summary>
        public CommandBars(string menuBarName)
        {
            CommandBar bar = new CommandBar(this, menuBarName, MsoBarPosition.msoBarMenuBar);
            bar.Visible = true;
            Bars.Add(bar);
        }

        /// <summary>Stand-in hook: raised after any bar or control changes.</summary>
        public event EventHandler Changed;

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        internal static bool Given(object o)
        {
            return o != null && !(o is Missing);
        }

        public int Count { get { return Bars.Count; } }
        public CommandBar ActiveMenuBar { get { return Bars[0]; } }

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is int) return Bars[(int)Index - 1];
                CommandBar bar = Bars.Find(b => string.Equals(b.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                if (bar == null) throw new ArgumentException("Value does not fall within the expected range.");
                return bar;
            }
        }

        /// <summary>
        /// MenuBar and Temporary are ignored. In Office a true MenuBar makes the new bar the active
        /// menu bar, but here ActiveMenuBar stays Bars[0].
        /// </summary>
        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            string name = Given(Name) ? (string)Name : "Custom " + (Bars.Count + 1);
            if (Bars.Exists(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("Invalid procedure call or argument: " + name);
            CommandBar bar = new CommandBar(this, name, Given(Position) ? (MsoBarPosition)Position : MsoBarPosition.msoBarFloating);
            Bars.Add(bar);
            OnChanged();
            return bar;
        }

        internal IEnumerable<CommandBarButton> Buttons()
        {
            foreach (CommandBar bar in Bars.ToArray())
                foreach (CommandBarButton b in bar.Controls.Buttons()) yield return b;
        }

        public IEnumerator GetEnumerator() { return Bars.ToArray().GetEnumerator(); }
    }

    public class CommandBar
    {
        private readonly CommandBars _owner;
        private bool _visible;
        private MsoBarPosition _position;

        internal CommandBar(CommandBars owner, string name, MsoBarPosition position)
        {
            _owner = owner;
            Name = name;
            _position = position;
            Controls = new CommandBarControls(owner);
        }

        public string Name { get; private set; }
        public CommandBarControls Controls { get; private set; }
        public bool Visible { get { return _visible; } set { _visible = value; _owner.OnChanged(); } }
        public MsoBarPosition Position { get { return _position; } set { _position = value; _owner.OnChanged(); } }

        public void Delete()
        {
            _owner.Bars.Remove(this);
            _owner.OnChanged();
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly CommandBars _owner;
        internal readonly List<CommandBarControl> Items = new List<CommandBarControl>();

        internal CommandBarControls(CommandBars owner) { _owner = owner; }

        public int Count { get { return Items.Count; } }

        public CommandBarControl this[object Index]
        {
            get
            {
                if (Index is int) return Items[(int)Index - 1];
                CommandBarControl c = Items.Find(i => string.Equals(i.Caption, (string)Index, StringComparison.OrdinalIgnoreCase));
                if (c == null) throw new ArgumentException("Value does not fall within the expected range.");
                return c;
            }
        }

        /// <summary>
        /// Id, Parameter and Temporary are ignored, and any Type except msoControlPopup gives a
        /// blank button. In Office an Id picks a built-in control, and types such as msoControlEdit
        /// give other kinds of control.
        /// </summary>
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            MsoControlType type = CommandBars.Given(Type) ? (MsoControlType)Type : MsoControlType.msoControlButton;
            CommandBarControl c = type == MsoControlType.msoControlPopup
                ? (CommandBarControl)new CommandBarPopup(_owner) : new CommandBarButton(_owner);
            c.Container = this;
            int at = CommandBars.Given(Before) ? Convert.ToInt32(Before) - 1 : Items.Count;
            Items.Insert(Math.Max(0, Math.Min(at, Items.Count)), c);
            _owner.OnChanged();
            return c;
        }

        internal IEnumerable<CommandBarButton> Buttons()
        {
            foreach (CommandBarControl c in Items.ToArray())
            {
                if (c is CommandBarButton) yield return (CommandBarButton)c;
                else foreach (CommandBarButton b in ((CommandBarPopup)c).Controls.Buttons()) yield return b;
            }
        }

        public IEnumerator GetEnumerator() { return Items.ToArray().GetEnumerator(); }
    }

    public class CommandBarControl
    {
        protected readonly CommandBars Owner;
        internal CommandBarControls Container;
        private string _caption = "", _tag = "", _tooltip = "";
        private bool _enabled = true, _visible = true, _beginGroup;

        internal CommandBarControl(CommandBars owner) { Owner = owner; }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            Owner.OnChanged();
        }

        public string Caption { get { return _caption; } set { Set(ref _caption, value); } }
        public string Tag { get { return _tag; } set { Set(ref _tag, value); } }
        public string TooltipText { get { return _tooltip; } set { Set(ref _tooltip, value); } }
        public bool Enabled { get { return _enabled; } set { Set(ref _enabled, value); } }
        public bool Visible { get { return _visible; } set { Set(ref _visible, value); } }
        public bool BeginGroup { get { return _beginGroup; } set { Set(ref _beginGroup, value); } }

        public void Delete(object Temporary = null)
        {
            Container.Items.Remove(this);
            Owner.OnChanged();
        }

        public virtual void Execute() { }
    }

    public class CommandBarButton : CommandBarControl
    {
        private MsoButtonStyle _style;
        private MsoButtonState _state;

        internal CommandBarButton(CommandBars owner) : base(owner) { }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public MsoButtonStyle Style { get { return _style; } set { Set(ref _style, value); } }
        public MsoButtonState State { get { return _state; } set { Set(ref _state, value); } }

        /// <summary>Raises Click on this button and, when it has a Tag, on every button with the same Tag.</summary>
        public override void Execute()
        {
            bool cancel = false;
            foreach (CommandBarButton b in Owner.Buttons())
                if (b == this || (Tag != "" && b.Tag == Tag))
                    if (b.Click != null) b.Click(this, ref cancel);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        internal CommandBarPopup(CommandBars owner) : base(owner)
        {
            Controls = new CommandBarControls(owner);
        }

        public CommandBarControls Controls { get; private set; }
    }
}
