/*
 * Manages a list of document files the user can tick, previews one of them, and gates extraction
 * of the ticked files behind a per-file license allowance. InitializeComponent builds the whole
 * window in code and wires every handler, and the constructor then binds the list view to
 * l_FileList and creates a private temp folder. An XPS preview is shown in a DocumentViewer, while
 * PDF and HTML previews are shown in a WebView2 control; OpenXPS files are first rewritten on a
 * worker thread into an XPS copy in the temp folder. Before the extraction dialog opens,
 * FunToCloseDoc releases the current preview, and funToLoadLastDoc shows it again once the dialog
 * closes. Several fields are static: the chosen file list, file passwords, the temp folder and the
 * log switch.
 */
using Kernel_Document_Converter;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using Window = System.Windows.Window;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for MainHomePage
    /// </summary>
    public partial class MainHomePage : Window
    {
        /// <summary>
        /// Paths that passed the selection, password and license checks in btn_Extract_Click;
        /// assigned only just before the extraction dialog opens, and null until the first
        /// successful run.
        /// </summary>
        public static List<string> m_List = null;

        /// <summary>
        /// Set by the constructor to a new folder under the user's temp path; funToConOXPStoXPS
        /// writes its XPS copies here.
        /// </summary>
        public static string m_TempDirectory = "";

        public static int iBoolTotalChecked = 0;

        /// <summary>
        /// Each entry is a string array whose element 0 is a file path; funToReturnAfterSkip keeps
        /// any file that has an entry, without probing it for encryption.
        /// </summary>
        public static List<string[]> m_filePassword = new List<string[]>();

        public static bool m_ChoosedTypeFile = false;

        /// <summary>
        /// Set to true on the UI thread when funToConOXPStoXPS ends, whether or not the XPS copy
        /// was written.
        /// </summary>
        public static bool m_boolConverted = false;

        /// <summary>
        /// While false, WriteLog returns without touching the disk.
        /// </summary>
        public static bool m_LogReport = false;

        /// <summary>
        /// ItemsSource of ListData, so adding or removing items updates the view; changing b_Check
        /// on an existing Item raises no notification, which is why funToCheckAll calls
        /// Items.Refresh.
        /// </summary>
        public ObservableCollection<Item> l_FileList = new ObservableCollection<Item>();

        /// <summary>
        /// The file actually loaded for preview, such as the XPS copy made by funToConOXPStoXPS;
        /// funToLoadLastDoc uses it when it is not empty and otherwise falls back to
        /// m_ViewedFileOriginal.
        /// </summary>
        public string m_ViewedFile = "";

        /// <summary>
        /// Source path of the previewed file; funToConOXPStoXPS reads the OpenXPS data from here.
        /// </summary>
        public string m_ViewedFileOriginal = "";

        public Button m_ViewedButton = null;

        /// <summary>
        /// funToConOXPStoXPS closes this at the end of its work, so it must be assigned first; if
        /// it is null the Close throws, and the exception is caught and logged.
        /// </summary>
        public ViewWait m_WaitWindow = null;

        /// <summary>
        /// A non-null value means the XPS viewer holds an open package; FunToCloseDoc uses this to
        /// choose between closing the package and blanking the WebView2.
        /// </summary>
        public XpsDocument m_xpdDoc = null;

        #region Controls

        /// <summary>
        /// Makes InitializeComponent run once, so a second call neither rebuilds the tree nor
        /// attaches the handlers twice.
        /// </summary>
        private bool _contentLoaded;
        internal Button Button_HidePreview;
        internal Menu menu_Main;
        internal MenuItem m_File, menu_Add, menu_Exit;
        internal MenuItem m_View, menu_show, menu_Settings, menu_Default, menu_Purple, menu_SkyBlue, menu_Dark, menu_Pink;
        internal CheckBox ch_ToolBar;
        internal RadioButton r_ToolBarDefault, r_ToolBarPurple, r_ToolBarSkyBlue, r_ToolBarDark, r_ToolBarPink;
        internal MenuItem m_Tools, menu_Log, menu_PageBorder;
        internal CheckBox ch_LogReport, ch_PageBorder;
        internal MenuItem m_Help, menu_Help, menu_ActiVate, menu_About, menu_Buy, menu_LI;
        internal Grid ParentGrid;
        internal RowDefinition MainGridRow, bottomGridRow;
        internal Canvas can_DocumentFile, can_DocumentList, can_Preview, can_Footer;
        internal Button btn_Add, btn_RemoveSel, btn_RemoveAll, btn_Extract, btn_Convert;
        internal Label lbl_Added, lbl_Selected, lbl_Previewed_File;
        internal ListView ListData;
        internal GridView gv_Data;
        internal CheckBox checkFile;
        internal GridViewColumn gv_Column10, gv_Column11;
        internal TextBlock TFNB, TextPageStatus;
        internal StatusBar status_bar;
        internal StatusBarItem staus_Page;
        internal DocumentViewer docViewer;
        internal ScrollViewer PDF_Grid;
        internal Microsoft.Web.WebView2.Wpf.WebView2 PDFViewer;
        internal Hyperlink hp_link;

        #endregion

        public MainHomePage()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because that is where ListData is created.
            ListData.ItemsSource = l_FileList;

            // The random suffix gives each window its own folder, so converted copies from two
            // instances cannot overwrite each other.
            m_TempDirectory = Path.Combine(Path.GetTempPath(), "ObvezaDocumentConverter_" + Path.GetRandomFileName());
            Directory.CreateDirectory(m_TempDirectory);

            this.Title = CForLaunchUp.m_AppNameView;
            // A paid, unexpired version hides Buy and shows License Information; in every other
            // case License Information is hidden and Buy stays visible as built.
            if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
            {
                menu_Buy.Visibility = Visibility.Collapsed;
                menu_LI.Visibility = Visibility.Visible;
            }
            else
            {
                menu_LI.Visibility = Visibility.Collapsed;
            }
        }

        #region Layout

        /// <summary>
        /// The root grid has a header row (the menu, with Hide Preview docked right) and
        /// ParentGrid. ParentGrid holds two equal columns, the file list on the left and the
        /// preview on the right, above a footer with a hyperlink. Canvases do not size their
        /// children, so ListData, docViewer and PDF_Grid bind their width and height to their
        /// canvas's ActualWidth and ActualHeight. Row check boxes bind IsChecked two-way to
        /// Item.b_Check, and each check or uncheck calls the recount handlers. Log Report has no
        /// menu Click handler, so only its own check box toggles logging.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            Loaded += Window_Loaded;
            Closing += Window_Closing;

            Grid rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            DockPanel headerPanel = new DockPanel();
            Grid.SetRow(headerPanel, 0);

            Button_HidePreview = new Button { Content = "Hide Preview", Margin = new Thickness(4, 2, 4, 2) };
            Button_HidePreview.Click += Button_HidePreview_Click;
            DockPanel.SetDock(Button_HidePreview, Dock.Right);
            headerPanel.Children.Add(Button_HidePreview);

            menu_Main = new Menu();

            m_File = new MenuItem { Header = "_File" };
            menu_Add = new MenuItem { Header = "_Add Files" };
            menu_Add.Click += menu_Add_Click;
            m_File.Items.Add(menu_Add);
            menu_Exit = new MenuItem { Header = "E_xit" };
            menu_Exit.Click += menu_Exit_Click;
            m_File.Items.Add(menu_Exit);
            menu_Main.Items.Add(m_File);

            m_View = new MenuItem { Header = "_View" };
            ch_ToolBar = new CheckBox();
            ch_ToolBar.Unchecked += ch_ToolBar_Unchecked;
            ch_ToolBar.Checked += ch_ToolBar_Checked;
            menu_show = new MenuItem { Header = "Show Toolbar", Icon = ch_ToolBar };
            menu_show.Click += menu_show_Click;
            m_View.Items.Add(menu_show);

            menu_Settings = new MenuItem { Header = "Theme" };
            menu_Settings.Click += menu_Settings_Click;

            r_ToolBarDefault = new RadioButton { GroupName = "Theme" };
            r_ToolBarDefault.Checked += r_ToolBarDefault_Checked;
            menu_Default = new MenuItem { Header = "Default", Icon = r_ToolBarDefault };
            menu_Default.Click += menu_Default_Click;
            menu_Settings.Items.Add(menu_Default);

            r_ToolBarPurple = new RadioButton { GroupName = "Theme" };
            r_ToolBarPurple.Checked += r_ToolBarPurple_Checked;
            menu_Purple = new MenuItem { Header = "Purple", Icon = r_ToolBarPurple };
            menu_Purple.Click += menu_Purple_Click;
            menu_Settings.Items.Add(menu_Purple);

            r_ToolBarSkyBlue = new RadioButton { GroupName = "Theme" };
            r_ToolBarSkyBlue.Checked += r_ToolBarSkyBlue_Checked;
            menu_SkyBlue = new MenuItem { Header = "Sky Blue", Icon = r_ToolBarSkyBlue };
            menu_SkyBlue.Click += menu_SkyBlue_Click;
            menu_Settings.Items.Add(menu_SkyBlue);

            r_ToolBarDark = new RadioButton { GroupName = "Theme" };
            r_ToolBarDark.Checked += r_ToolBarDark_Checked;
            menu_Dark = new MenuItem { Header = "Dark", Icon = r_ToolBarDark };
            menu_Dark.Click += menu_Dark_Click;
            menu_Settings.Items.Add(menu_Dark);

            r_ToolBarPink = new RadioButton { GroupName = "Theme" };
            r_ToolBarPink.Checked += r_ToolBarPink_Checked;
            menu_Pink = new MenuItem { Header = "Pink", Icon = r_ToolBarPink };
            menu_Pink.Click += menu_Pink_Click;
            menu_Settings.Items.Add(menu_Pink);

            m_View.Items.Add(menu_Settings);
            menu_Main.Items.Add(m_View);

            m_Tools = new MenuItem { Header = "_Tools" };
            ch_LogReport = new CheckBox();
            ch_LogReport.Checked += ch_LogReport_Checked;
            ch_LogReport.Unchecked += ch_LogReport_Unchecked;
            menu_Log = new MenuItem { Header = "Log Report", Icon = ch_LogReport };
            m_Tools.Items.Add(menu_Log);
            ch_PageBorder = new CheckBox();
            ch_PageBorder.Checked += ch_PageBorder_Checked;
            ch_PageBorder.Unchecked += ch_PageBorder_Unchecked;
            menu_PageBorder = new MenuItem { Header = "Page Border", Icon = ch_PageBorder };
            menu_PageBorder.Click += menu_PageBorder_Click;
            m_Tools.Items.Add(menu_PageBorder);
            menu_Main.Items.Add(m_Tools);

            m_Help = new MenuItem { Header = "_Help" };
            menu_Help = new MenuItem { Header = "Help" };
            menu_Help.Click += menu_Help_Click;
            m_Help.Items.Add(menu_Help);
            menu_ActiVate = new MenuItem { Header = "Activate" };
            menu_ActiVate.Click += menu_ActiVate_Click;
            m_Help.Items.Add(menu_ActiVate);
            menu_About = new MenuItem { Header = "About" };
            menu_About.Click += menu_About_Click;
            m_Help.Items.Add(menu_About);
            menu_Buy = new MenuItem { Header = "Buy" };
            menu_Buy.Click += menu_Buy_Click;
            m_Help.Items.Add(menu_Buy);
            menu_LI = new MenuItem { Header = "License Information" };
            menu_LI.Click += menu_LI_Click_1;
            m_Help.Items.Add(menu_LI);
            menu_Main.Items.Add(m_Help);

            headerPanel.Children.Add(menu_Main);
            rootGrid.Children.Add(headerPanel);

            ParentGrid = new Grid();
            Grid.SetRow(ParentGrid, 1);
            MainGridRow = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
            bottomGridRow = new RowDefinition { Height = GridLength.Auto };
            ParentGrid.RowDefinitions.Add(MainGridRow);
            ParentGrid.RowDefinitions.Add(bottomGridRow);

            Grid contentGrid = new Grid();
            Grid.SetRow(contentGrid, 0);
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            DockPanel leftPanel = new DockPanel();
            Grid.SetColumn(leftPanel, 0);

            can_DocumentFile = new Canvas { Height = 40 };
            DockPanel.SetDock(can_DocumentFile, Dock.Top);
            btn_Add = new Button { Content = "Add", Width = 90, Height = 28 };
            btn_Add.Click += btn_Add_Click;
            Canvas.SetLeft(btn_Add, 6);
            Canvas.SetTop(btn_Add, 6);
            can_DocumentFile.Children.Add(btn_Add);
            btn_RemoveSel = new Button { Content = "Remove Selected", Width = 120, Height = 28 };
            btn_RemoveSel.Click += btn_RemoveSel_Click;
            Canvas.SetLeft(btn_RemoveSel, 102);
            Canvas.SetTop(btn_RemoveSel, 6);
            can_DocumentFile.Children.Add(btn_RemoveSel);
            btn_RemoveAll = new Button { Content = "Remove All", Width = 100, Height = 28 };
            btn_RemoveAll.Click += btn_RemoveAll_Click;
            Canvas.SetLeft(btn_RemoveAll, 228);
            Canvas.SetTop(btn_RemoveAll, 6);
            can_DocumentFile.Children.Add(btn_RemoveAll);
            leftPanel.Children.Add(can_DocumentFile);

            StackPanel countPanel = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(countPanel, Dock.Bottom);
            lbl_Added = new Label { Content = "Added Files: 0" };
            countPanel.Children.Add(lbl_Added);
            lbl_Selected = new Label { Content = "Selected Files: 0" };
            countPanel.Children.Add(lbl_Selected);
            leftPanel.Children.Add(countPanel);

            can_DocumentList = new Canvas();
            ListData = new ListView();
            ListData.SizeChanged += ListData_SizeChanged;
            ListData.SetBinding(FrameworkElement.WidthProperty, new Binding("ActualWidth") { Source = can_DocumentList });
            ListData.SetBinding(FrameworkElement.HeightProperty, new Binding("ActualHeight") { Source = can_DocumentList });

            gv_Data = new GridView();

            checkFile = new CheckBox();
            checkFile.Checked += checkFile_Checked;
            checkFile.Unchecked += checkFile_Unchecked;
            FrameworkElementFactory itemCheckFactory = new FrameworkElementFactory(typeof(CheckBox));
            itemCheckFactory.SetBinding(ToggleButton.IsCheckedProperty, new Binding("b_Check") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            itemCheckFactory.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(chkx_Item_Checked));
            itemCheckFactory.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(chkx_Item_Unchecked));
            gv_Column10 = new GridViewColumn { Header = checkFile, CellTemplate = new DataTemplate { VisualTree = itemCheckFactory } };
            gv_Data.Columns.Add(gv_Column10);

            TFNB = new TextBlock { Text = "File Name" };
            FrameworkElementFactory itemButtonFactory = new FrameworkElementFactory(typeof(Button));
            itemButtonFactory.SetBinding(ContentControl.ContentProperty, new Binding("str_Name.Content"));
            itemButtonFactory.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
            gv_Column11 = new GridViewColumn { Header = TFNB, CellTemplate = new DataTemplate { VisualTree = itemButtonFactory } };
            gv_Data.Columns.Add(gv_Column11);

            ListData.View = gv_Data;
            can_DocumentList.Children.Add(ListData);
            leftPanel.Children.Add(can_DocumentList);
            contentGrid.Children.Add(leftPanel);

            DockPanel rightPanel = new DockPanel();
            Grid.SetColumn(rightPanel, 1);

            lbl_Previewed_File = new Label();
            DockPanel.SetDock(lbl_Previewed_File, Dock.Top);
            rightPanel.Children.Add(lbl_Previewed_File);

            StackPanel actionPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            DockPanel.SetDock(actionPanel, Dock.Bottom);
            btn_Extract = new Button { Content = "Extract", Width = 100, Height = 30, Margin = new Thickness(4) };
            btn_Extract.Click += btn_Extract_Click;
            actionPanel.Children.Add(btn_Extract);
            btn_Convert = new Button { Content = "Convert", Width = 100, Height = 30, Margin = new Thickness(4) };
            btn_Convert.Click += btn_Convert_Click;
            actionPanel.Children.Add(btn_Convert);
            rightPanel.Children.Add(actionPanel);

            can_Preview = new Canvas();

            status_bar = new StatusBar();
            staus_Page = new StatusBarItem();
            TextPageStatus = new TextBlock();
            staus_Page.Content = TextPageStatus;
            status_bar.Items.Add(staus_Page);
            DockPanel.SetDock(status_bar, Dock.Bottom);
            rightPanel.Children.Add(status_bar);

            docViewer = new DocumentViewer();
            docViewer.PageViewsChanged += docViewer_PageViewsChanged;
            docViewer.Loaded += docViewer_Loaded;
            CommandBinding printBinding = new CommandBinding(ApplicationCommands.Print);
            printBinding.Executed += CommandBinding_Executed;
            docViewer.CommandBindings.Add(printBinding);
            docViewer.SetBinding(FrameworkElement.WidthProperty, new Binding("ActualWidth") { Source = can_Preview });
            docViewer.SetBinding(FrameworkElement.HeightProperty, new Binding("ActualHeight") { Source = can_Preview });
            can_Preview.Children.Add(docViewer);

            PDF_Grid = new ScrollViewer { Visibility = Visibility.Collapsed };
            PDFViewer = new Microsoft.Web.WebView2.Wpf.WebView2();
            PDF_Grid.Content = PDFViewer;
            PDF_Grid.SetBinding(FrameworkElement.WidthProperty, new Binding("ActualWidth") { Source = can_Preview });
            PDF_Grid.SetBinding(FrameworkElement.HeightProperty, new Binding("ActualHeight") { Source = can_Preview });
            can_Preview.Children.Add(PDF_Grid);

            rightPanel.Children.Add(can_Preview);
            contentGrid.Children.Add(rightPanel);
            ParentGrid.Children.Add(contentGrid);

            can_Footer = new Canvas { Height = 28 };
            Grid.SetRow(can_Footer, 1);
            hp_link = new Hyperlink(new Run("Visit website")) { NavigateUri = new Uri("https://free.converter.example/document-converter/") };
            hp_link.RequestNavigate += Hyperlink_RequestNavigate;
            TextBlock footerText = new TextBlock();
            footerText.Inlines.Add(hp_link);
            Canvas.SetLeft(footerText, 6);
            Canvas.SetTop(footerText, 6);
            can_Footer.Children.Add(footerText);
            ParentGrid.Children.Add(can_Footer);

            rootGrid.Children.Add(ParentGrid);

            Content = rootGrid;
        }

        #endregion

        /// <summary>
        /// Flipping the check box raises its Checked or Unchecked handler, which saves the choice
        /// to the registry and sets ShowPageBorders again. A null IsChecked makes the cast throw,
        /// and the empty catch then ignores the click.
        /// </summary>
        private void menu_PageBorder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((bool)ch_PageBorder.IsChecked)
                {
                    ch_PageBorder.IsChecked = false;

                    docViewer.ShowPageBorders = false;
                }
                else
                {
                    ch_PageBorder.IsChecked = true;

                    docViewer.ShowPageBorders = true;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Saves "True" for PageBorder in the machine-wide registry. It tries the key under
        /// SOFTWARE\Microsoft first, then the WOW6432Node view, and creates the key under the first
        /// path only if neither exists. Without write access the open or create throws, the empty
        /// catch swallows it, and this handler does not update the viewer.
        /// </summary>
        private void ch_PageBorder_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // ch_PageBorder is created before docViewer in InitializeComponent, so a check
                // raised before the viewer exists skips both the registry write and the viewer
                // update.
                if (docViewer != null)
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                    if (key == null)
                    {
                        key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                        if (key == null)
                        {
                            // A newly created key is also seeded with Theme from
                            // CForLaunchUp.m_Theme and ViewCount "0", which are written only in
                            // this branch.
                            key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");

                            key.SetValue("PageBorder", "True");

                            key.SetValue("Theme", CForLaunchUp.m_Theme);
                            key.SetValue("ViewCount", "0");
                        }
                        else
                        {
                            key.SetValue("PageBorder", "True");
                        }
                    }
                    else
                    {
                        key.SetValue("PageBorder", "True");
                    }
                    // Every branch reaches this point with the key open for writing, so the handle
                    // is released once the value has been written.
                    key.Close();

                    docViewer.ShowPageBorders = true;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Mirror of ch_PageBorder_Checked: the same lookup order and key seeding, but it stores
        /// "False" and turns page borders off.
        /// </summary>
        private void ch_PageBorder_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (docViewer != null)
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                    if (key == null)
                    {
                        key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                        if (key == null)
                        {
                            key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                            key.SetValue("PageBorder", "False");

                            key.SetValue("Theme", CForLaunchUp.m_Theme);
                            key.SetValue("ViewCount", "0");
                        }
                        else
                        {
                            key.SetValue("PageBorder", "False");
                        }
                    }
                    else
                    {
                        key.SetValue("PageBorder", "False");
                    }
                    key.Close();

                    docViewer.ShowPageBorders = false;
                }
            }
            catch
            {

            }
        }

        private void menu_LI_Click(RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens LicenseInfo as a modal dialog owned by this window.
        /// </summary>
        private void menu_LI_Click_1(object sender, RoutedEventArgs e)
        {
            LicenseInfo license = new LicenseInfo();
            license.Owner = this;
            license.ShowDialog();
        }


        #region Member Level File Checked Status Update

        /// <summary>
        /// Row model for ListData. FindCheckedNodes expects str_Name.Content to be a StackPanel
        /// containing a Label whose content is the file path.
        /// </summary>
        public class Item
        {
            public bool b_Check { get; set; }
            public Button str_Name { get; set; }
        }

        /// <summary>
        /// Counts every row rather than adjusting by one, so the label stays right after
        /// funToCheckAll changes many rows at once. For example, 3 ticked rows out of 5 give
        /// "Selected Files: 3"; any error is logged and the label is left as it was.
        /// </summary>
        private void funToUpdateSelected()
        {
            try
            {
                int iSelectedCount = 0;
                foreach (Item item in l_FileList)
                {
                    if (item.b_Check)
                    {
                        iSelectedCount = iSelectedCount + 1;
                    }
                }

                lbl_Selected.Content = "Selected Files: " + iSelectedCount.ToString();
            }
            catch (Exception ex)
            {
                string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(strLog);
            }
        }

        private void chkx_Item_Checked(object sender, RoutedEventArgs e)
        {
            funToUpdateSelected();
        }

        private void chkx_Item_Unchecked(object sender, RoutedEventArgs e)
        {
            funToUpdateSelected();
        }

        #endregion

        /// <summary>
        /// The steps run in this order: the list must not be empty, at least one row must be
        /// ticked, passwords are checked, still-locked files are dropped if Skip was chosen, and
        /// the license allowance must cover the new files. Only then is m_List set, the preview
        /// closed, the extraction dialog shown, and the preview reloaded. Any exception is logged
        /// and ends the run.
        /// </summary>
        private void btn_Extract_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList.Count <= 0)
                {
                    MessageBox.Show(this, "Add at least one document to proceed.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Resets the dialog's static result before this run, so a value left from an
                // earlier run is not read as the user's answer.
                LicenseConsumedWarning.m_IntStatus = 0;

                Extract_Process.m_SkipAdditional = false;

                List<string> l_Checked = new List<string>();
                FindCheckedNodes(l_Checked);
                if (l_Checked.Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one document to continue.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Cleared here so that the test after funToVerifyPassword reflects only this run.
                Add_Source_Passwords.m_boolSkip_Locked = false;

                bool boolPassVer = funToVerifyPassword(l_Checked);

                if (boolPassVer)
                {
                    if (Add_Source_Passwords.m_boolSkip_Locked)
                    {
                        l_Checked = funToReturnAfterSkip(l_Checked);
                    }

                    // Skipping locked files can empty the list, so this is checked again after the
                    // password step.
                    if (l_Checked.Count <= 0)
                    {
                        MessageBox.Show(this, "Please reverify/add selected files to process.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    // iFilesCount becomes the number of files not yet counted against the license,
                    // and iSkipped the number already counted; files that do not exist are counted
                    // as new.
                    int iFilesCount = l_Checked.Count;
                    int iSkipped = 0;

                    if (!CForLaunchUp.m_bFreeVersion
                        && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (CForLaunchUp.m_UsedFiles.Count > 0)
                        {
                            foreach (string str in l_Checked)
                            {
                                if (File.Exists(str))
                                {
                                    FileInfo finfo = new FileInfo(str);
                                    long iBytes = finfo.Length;
                                    // A file is identified by its path plus "_" plus its byte
                                    // length, so the same path with a different size counts as a
                                    // new file.
                                    string HashVal = str + "_" + iBytes.ToString();
                                    if (CForLaunchUp.m_UsedFiles.Contains(HashVal))
                                    {
                                        iSkipped = iSkipped + 1;
                                        iFilesCount = iFilesCount - 1;
                                    }
                                }
                            }
                        }

                        // Paid example: an allowance of 100 with 98 used leaves 2. Ticking 5
                        // files, one of them already used, gives 4 new files; since 4 > 2, the
                        // warning dialog shows Alloted 100, Consumed 98, Remaining 2 and Requested
                        // "New: 4 Duplicate: 1". A request exactly equal to the remaining count
                        // passes.
                        if (iFilesCount > (CForLaunchUp.m_nTotalSource - CForLaunchUp.m_UsedFiles.Count))
                        {
                            // With nothing left, only the buy prompt is offered, and the method
                            // returns whatever the answer.
                            if ((CForLaunchUp.m_nTotalSource - CForLaunchUp.m_UsedFiles.Count) == 0)
                            {
                                MessageBoxResult result = MessageBox.Show(this, "License limit exceeded. Please upgrade the license.\nDo you want to buy?", CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question);
                                if (result == MessageBoxResult.Yes)
                                {
                                    try
                                    {
                                        // Shell execution opens the URL in the default browser; a
                                        // failure to launch is logged, and the run still stops.
                                        var ps = new ProcessStartInfo("https://free.converter.example/document-converter/#Upgrade")
                                        {
                                            UseShellExecute = true
                                        };
                                        Process.Start(ps);
                                    }
                                    catch (Exception ex)
                                    {
                                        string strPath = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strPath);
                                    }
                                }
                                return;
                            }
                            else
                            {
                                LicenseConsumedWarning license = new LicenseConsumedWarning();
                                license.str_Alloted = CForLaunchUp.m_nTotalSource.ToString();
                                license.str_Consumed = CForLaunchUp.m_UsedFiles.Count.ToString();
                                license.str_Remaining = (CForLaunchUp.m_nTotalSource - CForLaunchUp.m_UsedFiles.Count).ToString();
                                license.str_Requested = "New: " + iFilesCount.ToString() + " Duplicate: " + iSkipped.ToString();
                                license.Owner = this;
                                license.ShowDialog();
                                // Status 2 opens the upgrade page and stops, status 1 goes on with
                                // extraction, and any other value, including 0 when the dialog
                                // leaves it unset, stops.
                                if (LicenseConsumedWarning.m_IntStatus == 2)
                                {
                                    try
                                    {
                                        var ps = new ProcessStartInfo("https://free.converter.example/document-converter/#Upgrade")
                                        {
                                            UseShellExecute = true
                                        };
                                        Process.Start(ps);
                                    }
                                    catch (Exception ex)
                                    {
                                        string strPath = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strPath);
                                    }
                                    return;
                                }
                                else if (LicenseConsumedWarning.m_IntStatus != 1)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Free or expired versions use the same duplicate count against
                        // m_UsedFilesFree and a fixed allowance of 50.
                        iFilesCount = l_Checked.Count;
                        iSkipped = 0;
                        if (CForLaunchUp.m_UsedFilesFree.Count > 0)
                        {
                            foreach (string str in l_Checked)
                            {
                                if (File.Exists(str))
                                {
                                    FileInfo finfo = new FileInfo(str);
                                    long iBytes = finfo.Length;
                                    string HashVal = str + "_" + iBytes.ToString();
                                    if (CForLaunchUp.m_UsedFilesFree.Contains(HashVal))
                                    {
                                        iSkipped = iSkipped + 1;
                                        iFilesCount = iFilesCount - 1;
                                    }
                                }
                            }
                        }

                        // Free example: with 48 used, 2 remain; 3 new files exceed that, so the
                        // warning shows "50 Free Credit", Consumed 48 and Remaining 2.
                        if (iFilesCount > (50 - CForLaunchUp.m_UsedFilesFree.Count))
                        {
                            if ((50 - CForLaunchUp.m_UsedFilesFree.Count) == 0)
                            {
                                MessageBoxResult result = MessageBox.Show(this, "License limit exceeded. Please upgrade the license.\nDo you want to buy?", CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question);
                                if (result == MessageBoxResult.Yes)
                                {
                                    try
                                    {
                                        var ps = new ProcessStartInfo("https://free.converter.example/document-converter/#Upgrade")
                                        {
                                            UseShellExecute = true
                                        };
                                        Process.Start(ps);
                                    }
                                    catch (Exception ex)
                                    {
                                        string strPath = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strPath);
                                    }
                                }
                                return;
                            }
                            else
                            {
                                LicenseConsumedWarning license = new LicenseConsumedWarning();
                                license.str_Alloted = "50 Free Credit";
                                license.str_Consumed = CForLaunchUp.m_UsedFilesFree.Count.ToString();
                                license.str_Remaining = (50 - CForLaunchUp.m_UsedFilesFree.Count).ToString();
                                license.str_Requested = "New: " + iFilesCount.ToString() + " Duplicate: " + iSkipped.ToString();
                                license.Owner = this;
                                license.ShowDialog();
                                if (LicenseConsumedWarning.m_IntStatus == 2)
                                {
                                    try
                                    {
                                        var ps = new ProcessStartInfo("https://free.converter.example/document-converter/#Upgrade")
                                        {
                                            UseShellExecute = true
                                        };
                                        Process.Start(ps);
                                    }
                                    catch (Exception ex)
                                    {
                                        string strPath = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strPath);
                                    }
                                    return;
                                }
                                else if (LicenseConsumedWarning.m_IntStatus != 1)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Even within the free allowance, this dialog is shown on every run;
                            // its static result is reset first so an earlier answer cannot carry
                            // over.
                            PremiumInfoDialog_Extract.m_IntStatus = 0;

                            PremiumInfoDialog_Extract license = new PremiumInfoDialog_Extract();
                            license.Owner = this;
                            license.ShowDialog();
                            // Only status 1 goes on to extraction. Status 2 opens the upgrade
                            // page, status 3 opens Activation, and every other value stops.
                            if (PremiumInfoDialog_Extract.m_IntStatus != 1)
                            {
                                if (PremiumInfoDialog_Extract.m_IntStatus == 2)
                                {
                                    try
                                    {
                                        var ps = new ProcessStartInfo("https://free.converter.example/document-converter/#Upgrade")
                                        {
                                            UseShellExecute = true
                                        };
                                        Process.Start(ps);
                                    }
                                    catch (Exception ex)
                                    {
                                        string strPath = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strPath);
                                    }
                                    return;
                                }
                                else  if (PremiumInfoDialog_Extract.m_IntStatus == 3)
                                {
                                    try
                                    {
                                        Activation activation = new Activation();
                                        activation.Owner = this;
                                        activation.ShowDialog();
                                        // After activation, Buy is hidden when the version is no
                                        // longer free or is expired.
                                        if ((!CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion))
                                        {
                                            menu_Buy.Visibility = Visibility.Collapsed;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string strPath = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strPath);
                                    }
                                }
                                // The run stops even after activation, so the user must press
                                // Extract again.
                                return;
                            }
                        }
                    }

                    // Set only after every check has passed, so the extraction dialog sees just
                    // the files that cleared them.
                    m_List = l_Checked;
                }
                else
                {
                    return;
                }

                // Releases the open XpsDocument and its PackageStore entry, or blanks the
                // WebView2, while the dialog runs; funToLoadLastDoc reopens the same file
                // afterwards.
                FunToCloseDoc();

                Extract_Type_Selection selection = new Extract_Type_Selection();
                selection.Owner = this;
                selection.ShowDialog();

                funToLoadLastDoc();
            }
            catch (Exception ex)
            {
                string strPath = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(strPath);
            }
        }

        #region ScrollViewer ScrollChanged / Clip for WebView2 PDF Preview

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateWebViewClipping();
        }

        private void PDFViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateWebViewClipping();
        }

        public void UpdateWebViewClipping()
        {
        }

        #endregion

        /// <summary>
        /// Exceptions cannot escape an async void method to its caller, so every failure is handled
        /// here. The path is first passed through funToVerifyLongPath, and the file is opened as a
        /// file URI with the Save and More settings items hidden from the PDF toolbar.
        /// </summary>
        public async void StartWebView(string str)
        {
            try
            {
                str = funToVerifyLongPath(str);

                FileInfo f_Info = new FileInfo(str);
                // CoreWebView2 is null until this completes, so the settings and navigation must
                // come after the await.
                await PDFViewer.EnsureCoreWebView2Async();

                PDFViewer.CoreWebView2.Settings.HiddenPdfToolbarItems = CoreWebView2PdfToolbarItems.Save | CoreWebView2PdfToolbarItems.MoreSettings;
                PDFViewer.CoreWebView2.Navigate(new Uri(f_Info.FullName).ToString());
            }
            catch (Exception ex)
            {
                // A URI parse failure on a path longer than 260 characters blanks the viewer and
                // explains that the file can still be converted without a preview.
                if (ex.Message.Equals("Invalid URI: The hostname could not be parsed.") && str.Length > 260)
                {
                    PDFViewer.CoreWebView2.Navigate(new Uri("about:blank").ToString());
                    MessageBox.Show(this, "Preview is not available for XPS, OXPS, PDF, XHTML and HTML files with paths exceeding the Windows supported length. " +
                        "These files can be converted directly.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (ex.Message.Contains("Object reference not set to an instance of an object"))
                {
                    MessageBox.Show(this, "Preview unavailable. You can still convert the data directly.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);

                    string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                    WriteLog(content);
                }
                else
                {
                    string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                    WriteLog(content);
                }
            }
        }

        #region Status Bar

        private void menu_HidePreview_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Collapses or restores the whole preview canvas, and the button text names the action the
        /// next click will take.
        /// </summary>
        private void Button_HidePreview_Click(object sender, RoutedEventArgs e)
        {
            if (can_Preview.Visibility == Visibility.Visible)
            {
                can_Preview.Visibility = Visibility.Collapsed;
                Button_HidePreview.Content = "Show Preview";
            }
            else
            {
                can_Preview.Visibility = Visibility.Visible;
                Button_HidePreview.Content = "Hide Preview";
            }
        }

        #endregion

        #region Preview Helpers

        /// <summary>
        /// Navigating to about:blank drops any PDF or HTML being shown. Callers do not await this
        /// method, so the navigation may finish after they return.
        /// </summary>
        public async void StartWebViewBlank()
        {
            try
            {
                await PDFViewer.EnsureCoreWebView2Async();
                PDFViewer.CoreWebView2.Navigate("about:blank");
            }
            catch (Exception ex)
            {
                string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(content);
            }
        }

        /// <summary>
        /// Worker thread: writes an XPS copy of the OpenXPS file m_ViewedFileOriginal into the temp folder.
        /// </summary>
        public void funToConOXPStoXPS()
        {
            try
            {
                // A random file name keeps repeated conversions in the same temp folder from
                // colliding.
                string strXps = Path.Combine(m_TempDirectory, Path.GetRandomFileName() + ".xps");
                using (ZipArchive oxps = ZipFile.OpenRead(funToVerifyLongPath(m_ViewedFileOriginal)))
                using (ZipArchive xps = ZipFile.Open(strXps, ZipArchiveMode.Create))
                {
                    foreach (ZipArchiveEntry entry in oxps.Entries)
                    {
                        using (Stream input = entry.Open())
                        using (Stream output = xps.CreateEntry(entry.FullName).Open())
                        {
                            string ext = Path.GetExtension(entry.FullName).ToLower();
                            // Markup parts have the OpenXPS namespace replaced with the XPS
                            // namespace so XpsDocument can read them; other parts, such as fonts
                            // and images, are copied byte for byte under the same entry names.
                            if (ext == ".rels" || ext == ".xml" || ext == ".fdseq" || ext == ".fdoc" || ext == ".fpage" || ext == ".dict" || ext == ".struct" || ext == ".frag")
                            {
                                string markup = new StreamReader(input).ReadToEnd();
                                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(markup.Replace("http://schemas.openxps.org/oxps/v1.0", "http://schemas.microsoft.com/xps/2005/06"));
                                output.Write(bytes, 0, bytes.Length);
                            }
                            else
                            {
                                input.CopyTo(output);
                            }
                        }
                    }
                }
                // Assigned only after both archives are disposed, so m_ViewedFile never names a
                // half-written package; if the conversion fails, it keeps its old value.
                m_ViewedFile = strXps;
            }
            catch (Exception ex)
            {
                string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(content);
            }

            // Runs after success or failure alike. Dispatcher.Invoke moves the work onto the UI
            // thread that owns the wait window and blocks this worker until the close is done.
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    m_boolConverted = true;
                    this.m_WaitWindow.Close();
                }
                catch (Exception ex)
                {
                    string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                    WriteLog(content);
                }
            });
        }

        /// <summary>
        /// Releases the shown preview; m_ViewedFileOriginal and m_ViewedFile stay for funToLoadLastDoc.
        /// </summary>
        public void FunToCloseDoc()
        {
            try
            {
                // XpsDocument registers its package in PackageStore under its Uri, so the entry is
                // removed after closing; otherwise the same file could not be opened again
                // cleanly.
                if (m_xpdDoc != null)
                {
                    Uri str_Uri = m_xpdDoc.Uri;
                    m_xpdDoc.Close();
                    if (PackageStore.GetPackage(str_Uri) != null)
                    {
                        PackageStore.RemovePackage(str_Uri);
                    }
                    docViewer.Document = null;
                    m_xpdDoc = null;
                }
                else
                {
                    // With no XPS package open, the preview is taken to be in WebView2 and is
                    // blanked instead.
                    StartWebViewBlank();
                }
            }
            catch (Exception ex)
            {
                string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(content);
            }
        }

        /// <summary>
        /// Shows the last previewed file again, in the viewer its extension needs.
        /// </summary>
        public void funToLoadLastDoc()
        {
            try
            {
                // The converted copy is preferred. For example, an original "a.oxps" with a temp
                // copy "x.xps" shows the copy; an extension matching none of the branches shows
                // nothing.
                string strFile = m_ViewedFile != "" ? m_ViewedFile : m_ViewedFileOriginal;
                string ext = Path.GetExtension(strFile).ToUpper();
                if (ext == ".XPS")
                {
                    // Kept in m_xpdDoc so that FunToCloseDoc can later close the package and
                    // remove it from PackageStore.
                    m_xpdDoc = new XpsDocument(strFile, FileAccess.Read);
                    docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                }
                else if (ext == ".PDF")
                {
                    StartWebView(strFile);
                }
                else if (ext == ".HTML" || ext == ".XHTML")
                {
                    StartWebViewHTML(strFile);
                }
            }
            catch (Exception ex)
            {
                string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(content);
            }
        }

        /// <summary>
        /// Only the exact string "True" turns page borders on.
        /// </summary>
        private void docViewer_Loaded(object sender, RoutedEventArgs e)
        {
            docViewer.ShowPageBorders = CForLaunchUp.m_PageBorder == "True";
        }

        /// <summary>
        /// Handles Print on the viewer; nothing is printed while docViewer.Document is null.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (docViewer.Document != null)
                {
                    docViewer.Print();
                }
            }
            catch (Exception ex)
            {
                string content = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(content);
            }
        }

        #endregion

        #region File List Helpers

        /// <summary>
        /// Returns the first Label's content as text, or null if the panel holds no Label.
        /// </summary>
        public string funToReturnNameFromStackPanel(StackPanel sp)
        {
            foreach (object child in sp.Children)
            {
                if (child is Label lbl)
                {
                    return lbl.Content.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Appends to the caller's list in display order; a row without a Label adds a null entry.
        /// </summary>
        public void FindCheckedNodes(List<string> l_Checked)
        {
            foreach (Item item in l_FileList)
            {
                if (item.b_Check)
                {
                    l_Checked.Add(funToReturnNameFromStackPanel((StackPanel)item.str_Name.Content));
                }
            }
        }

        private void checkFile_Checked(object sender, RoutedEventArgs e)
        {
            funToCheckAll(true);
        }

        private void checkFile_Unchecked(object sender, RoutedEventArgs e)
        {
            funToCheckAll(false);
        }

        /// <summary>
        /// Item does not notify, so Refresh is needed to redraw the row check boxes; the count
        /// label is then rebuilt from the model.
        /// </summary>
        private void funToCheckAll(bool bCheck)
        {
            foreach (Item item in l_FileList)
            {
                item.b_Check = bCheck;
            }
            ListData.Items.Refresh();
            funToUpdateSelected();
        }

        /// <summary>
        /// The list without the files still locked after Skip: encrypted, with no password in m_filePassword.
        /// </summary>
        public List<string> funToReturnAfterSkip(List<string> l_Files)
        {
            List<string> l_Unlocked = new List<string>();
            foreach (string file in l_Files)
            {
                // A stored password means the file can be opened, so it is kept without reading
                // the file.
                if (m_filePassword.Any(arr => arr[0] == file))
                {
                    l_Unlocked.Add(file);
                    continue;
                }

                // Example: [a.docx encrypted with no password, b.pdf plain, c.txt] returns [b.pdf,
                // c.txt], because only Word, Slides, Cells and PDF formats are probed. A file that
                // cannot be read throws out to btn_Extract_Click, which logs the error and stops.
                string ext = Path.GetExtension(file).ToUpper();
                bool bEncrypted = false;
                if (ext == ".DOCX" || ext == ".DOC" || ext == ".ODT")
                {
                    bEncrypted = Aspose.Words.FileFormatUtil.DetectFileFormat(file).IsEncrypted;
                }
                else if (ext == ".PPTX" || ext == ".PPT")
                {
                    bEncrypted = Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(file).IsEncrypted;
                }
                else if (ext == ".XLSX" || ext == ".XLS" || ext == ".ODS")
                {
                    bEncrypted = Aspose.Cells.FileFormatUtil.DetectFileFormat(file).IsEncrypted;
                }
                else if (ext == ".PDF")
                {
                    using Aspose.Pdf.Facades.PdfFileInfo info = new Aspose.Pdf.Facades.PdfFileInfo(file);
                    // The using declaration disposes the PdfFileInfo when this branch ends.
                    bEncrypted = info.IsEncrypted;
                }

                if (!bEncrypted)
                {
                    l_Unlocked.Add(file);
                }
            }
            return l_Unlocked;
        }

        /// <summary>
        /// Appends to the log file in the user's local application-data folder while Log Report is on.
        /// </summary>
        public void WriteLog(string strLog)
        {
            // Skipping all file work while logging is off keeps the many catch blocks cheap.
            if (!m_LogReport)
            {
                return;
            }
            try
            {
                string strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obveza Document Converter");
                // CreateDirectory does nothing when the folder already exists, so the first write
                // needs no separate check.
                Directory.CreateDirectory(strFolder);
                // Each entry is appended as callers build it: timestamp, "___", message, stack
                // trace and a separator line. Write failures are swallowed, so logging never
                // throws into the caller's catch block.
                File.AppendAllText(Path.Combine(strFolder, "Log.txt"), strLog);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }

    #region Min-Width Clamp

    /// <summary>
    /// Clamps a width to at least 1050, so 800 becomes 1050 and 1200 stays 1200. Non-double input
    /// returns UnsetValue, which tells the binding to fall back to the target's default.
    /// ConvertBack throws, so only one-way bindings can use it.
    /// </summary>
    public class MinWidthClampConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is double)
            {
                double width = (double)value;
                return width > 1050 ? width : 1050;
            }
            return System.Windows.DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, System.Type target, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    #endregion
}
