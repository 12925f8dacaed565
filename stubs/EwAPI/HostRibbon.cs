// Stand-in for the host CAD application's ribbon and docking panes (see Host.cs): tabs, groups
// and controls in lists, panes that show and close and tell their subscribers so.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EwAPI.Host
{
    internal static class HostList
    {
        private static int lastID = 10000;

        /// <summary>ID of a tab, group or control that the host creates at run time.</summary>
        public static int NewID() => ++lastID;

        public static T At<T>(List<T> list, int index, out EwErrorCode errorCode) where T : class
        {
            errorCode = index >= 0 && index < list.Count ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_INVALID_INDEX;
            return errorCode == EwErrorCode.EW_NO_ERROR ? list[index] : null;
        }

        /// <summary>A position outside the list appends.</summary>
        public static T Insert<T>(List<T> list, int position, T item, out EwErrorCode errorCode)
        {
            list.Insert(position < 0 || position > list.Count ? list.Count : position, item);
            errorCode = EwErrorCode.EW_NO_ERROR;
            return item;
        }

        public static EwErrorCode RemoveAt<T>(List<T> list, int index)
        {
            if (index < 0 || index >= list.Count)
                return EwErrorCode.EW_INVALID_INDEX;
            list.RemoveAt(index);
            return EwErrorCode.EW_NO_ERROR;
        }
    }

    public class HostRibbon : EwRibbonX
    {
        /// <summary>Group of the View tab that holds the panel controls.</summary>
        public const int ViewPanelsGroupID = 30;
        /// <summary>The "save panel layout" control of that group.</summary>
        public const int SavePanelLayoutControlID = 3002;

        public List<HostRibbonTab> Tabs { get; } = new List<HostRibbonTab>();
        public int RecalcLayoutCount { get; private set; }

        /// <summary>
        /// The main ribbon: one tab per main tab type, with the View tab's panel group.
        /// </summary>
        public static HostRibbon CreateMainRibbon()
        {
            var ribbon = new HostRibbon();
            foreach (EwRibbonMainTabType type in Enum.GetValues(typeof(EwRibbonMainTabType)))
                ribbon.Tabs.Add(new HostRibbonTab((int)type, type.ToString().Replace("kEwRibbonMainTab", "")));
            var panels = new HostRibbonGroup(ViewPanelsGroupID, "Panels");
            panels.Controls.Add(new HostRibbonControl(3001, "ewpanels", EwRibbonControlType.kControlButton));
            panels.Controls.Add(new HostRibbonControl(SavePanelLayoutControlID, "ewsavepanellayout", EwRibbonControlType.kControlButton));
            ribbon.Tabs.Single(tab => tab.ID == (int)EwRibbonMainTabType.kEwRibbonMainTabView).Groups.Add(panels);
            return ribbon;
        }

        public HostRibbonTab Tab(int id) => Tabs.FirstOrDefault(tab => tab.ID == id);

        public int getTabCount(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Tabs.Count;
        }

        public EwRibbonTabX getTabAt(int index, out EwErrorCode errorCode) => HostList.At(Tabs, index, out errorCode);

        public EwRibbonTabX insertTab(string caption, int position, out EwErrorCode errorCode)
            => HostList.Insert(Tabs, position, new HostRibbonTab(HostList.NewID(), caption), out errorCode);

        public EwErrorCode removeTab(int index) => HostList.RemoveAt(Tabs, index);

        public void recalcLayout() => RecalcLayoutCount++;
    }

    public class HostRibbonTab : EwRibbonTabX
    {
        public HostRibbonTab(int id, string caption)
        {
            ID = id;
            Caption = caption;
        }

        public int ID { get; }
        public string Caption { get; }
        public List<HostRibbonGroup> Groups { get; } = new List<HostRibbonGroup>();

        public HostRibbonGroup Group(string caption) => Groups.FirstOrDefault(group => group.Caption == caption);

        public int getID(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return ID;
        }

        public string getCaption(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Caption;
        }

        public int getGroupCount(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Groups.Count;
        }

        public EwRibbonGroupX getGroupAt(int index, out EwErrorCode errorCode) => HostList.At(Groups, index, out errorCode);

        public EwRibbonGroupX addGroup(string caption, out EwErrorCode errorCode) => insertGroup(caption, -1, out errorCode);

        public EwRibbonGroupX insertGroup(string caption, int position, out EwErrorCode errorCode)
            => HostList.Insert(Groups, position, new HostRibbonGroup(HostList.NewID(), caption), out errorCode);

        public EwErrorCode removeGroup(int index) => HostList.RemoveAt(Groups, index);
    }

    public class HostRibbonGroup : EwRibbonGroupX
    {
        public HostRibbonGroup(int id, string caption)
        {
            ID = id;
            Caption = caption;
        }

        public int ID { get; }
        public string Caption { get; }
        public List<HostRibbonControl> Controls { get; } = new List<HostRibbonControl>();

        public int getID(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return ID;
        }

        public string getCaption(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Caption;
        }

        public int getControlCount(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Controls.Count;
        }

        public EwRibbonControlX getControlAt(int index, out EwErrorCode errorCode) => HostList.At(Controls, index, out errorCode);

        public EwRibbonControlX insertControl(int position, EwRibbonControlType type, string commandName, out EwErrorCode errorCode)
            => HostList.Insert(Controls, position, new HostRibbonControl(HostList.NewID(), commandName, type), out errorCode);

        public EwErrorCode removeControl(int index) => HostList.RemoveAt(Controls, index);

        public void removeAll() => Controls.Clear();
    }

    public class HostRibbonControl : EwRibbonControlX
    {
        public HostRibbonControl(int id, string commandName, EwRibbonControlType type)
        {
            ID = id;
            CommandName = commandName;
            Type = type;
        }

        public int ID { get; }
        public string CommandName { get; }
        public EwRibbonControlType Type { get; }
        public string Caption { get; private set; }
        public string Tooltip { get; private set; }
        public string Description { get; private set; }
        public string ImagePath { get; private set; }
        public EwRibbonButtonSize ButtonSize { get; private set; }
        public EwRibbonButtonStyle Style { get; private set; }
        public bool Enabled { get; private set; } = true;
        public bool Checked { get; private set; }

        public int getID(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return ID;
        }

        public string getCommandName(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return CommandName;
        }

        public EwErrorCode setCaption(string caption) => Set(() => Caption = caption);
        public EwErrorCode setToolTip(string tooltip) => Set(() => Tooltip = tooltip);
        public EwErrorCode setDescription(string description) => Set(() => Description = description);
        public EwErrorCode setImagePath(string imagePath) => Set(() => ImagePath = imagePath);
        public EwErrorCode setButtonSize(EwRibbonButtonSize size) => Set(() => ButtonSize = size);
        public EwErrorCode setStyle(EwRibbonButtonStyle style) => Set(() => Style = style);
        public EwErrorCode setEnabled(bool enabled) => Set(() => Enabled = enabled);
        public EwErrorCode setCheck(bool check) => Set(() => Checked = check);

        private static EwErrorCode Set(Action set)
        {
            set();
            return EwErrorCode.EW_NO_ERROR;
        }
    }

    public class HostDockingPaneManager : EwDockingPaneManagerX
    {
        public string GUID { get; private set; }
        public List<HostDockingPane> Panes { get; } = new List<HostDockingPane>();

        public void setGUID(string guid) => GUID = guid;

        /// <summary>A new pane is hidden until it is shown.</summary>
        public EwDockingPaneX createPane(string caption, string tooltip, string helpTopic, ulong hwnd, out EwErrorCode errorCode)
        {
            var pane = new HostDockingPane(Panes.Count + 1, caption, tooltip, helpTopic);
            pane.attach(hwnd);
            Panes.Add(pane);
            errorCode = EwErrorCode.EW_NO_ERROR;
            return pane;
        }

        public object getPaneArray(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Panes.Select(pane => pane.ID).ToArray();
        }

        public EwDockingPaneX getPaneByID(int id, out EwErrorCode errorCode)
        {
            HostDockingPane pane = Panes.FirstOrDefault(p => p.ID == id);
            errorCode = pane == null ? EwErrorCode.EW_INVALID_ID : EwErrorCode.EW_NO_ERROR;
            return pane;
        }
    }

    public class HostDockingPane : EwDockingPaneX
    {
        public HostDockingPane(int id, string caption, string tooltip, string helpTopic)
        {
            ID = id;
            Caption = caption;
            Tooltip = tooltip;
            HelpTopic = helpTopic;
        }

        public int ID { get; }
        public string Caption { get; }
        public string Tooltip { get; }
        public string HelpTopic { get; }
        public ulong WindowHandle { get; private set; }
        public EwDockingPaneDirection Direction { get; set; } = EwDockingPaneDirection.EwPaneDockRight;
        public bool Closed { get; private set; }
        public bool Hidden { get; private set; } = true;

        public event EwDockingPaneEventHandler onShow;
        public event EwDockingPaneEventHandler onClose;

        public void attach(ulong hwnd) => WindowHandle = hwnd;

        public void show(bool bShow)
        {
            Hidden = !bShow;
            if (!bShow)
                return;
            Closed = false;
            onShow?.Invoke();
        }

        public void close()
        {
            Closed = true;
            onClose?.Invoke();
        }

        public bool isClosed(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Closed;
        }

        public bool isHidden(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Hidden;
        }

        public EwDockingPaneDirection getDirection(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Direction;
        }
    }
}
