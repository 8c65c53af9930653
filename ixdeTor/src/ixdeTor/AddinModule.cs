/*
 * Adds PDF export controls to the Word and Excel ribbons: a custom tab with a full group of
 * buttons, combo boxes and checkboxes, and a second group on the built-in Home tab holding only an
 * export button. Every control reads and writes settings through one shared renteBexMethods
 * instance, which holds the options read by GetiPaperUIOptions and ReadRegistry. On startup the
 * add-in enables the controls only if CheckIsStartedRentebex reports true, then fills the
 * stationery and action profile lists, restores the saved selections and mirrors the option flags
 * into the checkboxes. The lists must be filled before selections are restored, and selections
 * restored before EnableActions, which reads the stationery combo's text. Either export button
 * saves the active document or workbook, exports it to a PDF under a fresh GUID folder in the temp
 * path, optionally copies the source file under a GUID folder in EmbedFolder, and passes both
 * paths to ProcessFile.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Extensibility;
using AddinExpress.MSO;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ixdeTor.Properties;
using System.Threading;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Globalization;
namespace ixdeTor
{
    /// <summary>
    /// Office loads this class through COM under the Guid and ProgId below, and AddinRegister and
    /// AddinUnregister use them when the assembly is registered or unregistered.
    /// </summary>
    [Guid("AEAC72E8-B519-40AE-8801-F270113D6199"),
    ProgId("RenteBexMS_WordPlugin.AddinModule")]
    public class AddinModule : ADXAddinModule
    {
        // Declarations
        [DllImport("User32.dll", EntryPoint = "SetCursor")]
        public static extern IntPtr SetCursor(IntPtr cursorHandle);
        /// <summary>
        /// Shared settings object for every handler; its AskOptions, EnableQueue, EmbedSourceDoc,
        /// EmbedFolder, DeleteTempFiles and OlderThenDays values drive both the ribbon state and
        /// the export paths, so the checkboxes and these properties have to be kept in step.
        /// </summary>
        private renteBexMethods renteBexMethods = new renteBexMethods();
        /// <summary>
        /// Prefix shown before each enabled action in the supertip built by GetActionsList;
        /// disabled actions get "x" instead.
        /// </summary>
        private const string checkedMark = "✓";
        /// <summary>
        /// Set to true only while EnableActions writes a linked profile into the action profile
        /// combo, so that if the change handler runs during that assignment it skips saving the
        /// selection back.
        /// </summary>
        private bool loadLinkedAction = false;

        /// <summary>
        /// Owns every ribbon control and the image list; GetContainer creates it on demand and
        /// Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabiPaperPDF;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupRentebexPDFGrp;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtoniPaperPDF;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonShowQueue;
        private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtoniPaperConfig;
        private System.Windows.Forms.ImageList imageListRibbonIcons;
        /// <summary>
        /// This tab carries IdMso "TabHome", so its group is placed on the built-in Home tab rather
        /// than on a new tab; its one button calls the same export path as the button on the custom
        /// tab.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabMainiPaperPDF;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupMainRentebexPDFGrp;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtoniPaperPDF1;
        private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator2;
        private AddinExpress.MSO.ADXRibbonComboBox adxRibbonComboBoxActionProfile;
        private AddinExpress.MSO.ADXRibbonComboBox adxRibbonComboBoxiPaperStationery;
        private AddinExpress.MSO.ADXRibbonCheckBox adxRibbonCheckBoxAskForOptions;
        private AddinExpress.MSO.ADXRibbonCheckBox adxRibbonCheckBoxEnableFileQueue;
        private AddinExpress.MSO.ADXRibbonCheckBox adxRibbonCheckBoxEmbedDocument;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonRefreshiPaperSettings;
        private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator4;
        private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator3;
        
        /// <summary>
        /// The UI culture has to be set before InitializeComponent, because ApplyResources there
        /// loads captions for the current UI culture; calling it afterwards would leave the ribbon
        /// in the default language.
        /// </summary>
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            SetThreadLanguage();
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposing the container also disposes every ribbon control created with it in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs and their controls; each control's Image is an index into
        /// imageListRibbonIcons, so the config button uses 0, the queue button 1, both export
        /// buttons 2 and the refresh button 3, matching the key names set on the list. The order of
        /// the Controls.Add calls is the order the controls appear in the group, and the two module
        /// events hooked at the end start the startup sequence.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.adxRibbonTabiPaperPDF = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupRentebexPDFGrp = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtoniPaperPDF = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageListRibbonIcons = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonButtonShowQueue = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonSeparator1 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
            this.adxRibbonButtoniPaperConfig = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonRefreshiPaperSettings = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonSeparator2 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
            this.adxRibbonComboBoxiPaperStationery = new AddinExpress.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonComboBoxActionProfile = new AddinExpress.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonSeparator3 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
            this.adxRibbonCheckBoxAskForOptions = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
            this.adxRibbonCheckBoxEnableFileQueue = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
            this.adxRibbonCheckBoxEmbedDocument = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
            this.adxRibbonSeparator4 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
            this.adxRibbonTabMainiPaperPDF = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupMainRentebexPDFGrp = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtoniPaperPDF1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // adxRibbonTabiPaperPDF
            // 
            resources.ApplyResources(this.adxRibbonTabiPaperPDF, "adxRibbonTabiPaperPDF");
            this.adxRibbonTabiPaperPDF.Controls.Add(this.adxRibbonGroupRentebexPDFGrp);
            this.adxRibbonTabiPaperPDF.Id = "adxRibbonTab_bae03660174d498fb19c58cc1d7489de";
            this.adxRibbonTabiPaperPDF.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonGroupRentebexPDFGrp
            // 
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonButtoniPaperPDF);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonButtonShowQueue);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonSeparator1);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonButtoniPaperConfig);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonButtonRefreshiPaperSettings);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonSeparator2);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonComboBoxiPaperStationery);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonComboBoxActionProfile);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonSeparator3);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonCheckBoxAskForOptions);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonCheckBoxEnableFileQueue);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonCheckBoxEmbedDocument);
            this.adxRibbonGroupRentebexPDFGrp.Controls.Add(this.adxRibbonSeparator4);
            this.adxRibbonGroupRentebexPDFGrp.Id = "adxRibbonGroup_dad2ab29e72c4b0a94020b49d1ba0e58";
            this.adxRibbonGroupRentebexPDFGrp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupRentebexPDFGrp.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonButtoniPaperPDF
            // 
            resources.ApplyResources(this.adxRibbonButtoniPaperPDF, "adxRibbonButtoniPaperPDF");
            this.adxRibbonButtoniPaperPDF.Id = "adxRibbonButton_8aae6acdcafb4b0b937f74837063d527";
            this.adxRibbonButtoniPaperPDF.Image = 2;
            this.adxRibbonButtoniPaperPDF.ImageList = this.imageListRibbonIcons;
            this.adxRibbonButtoniPaperPDF.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtoniPaperPDF.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButtoniPaperPDF.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.adxRibbonButtoniPaperPDF.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtoniPaperPDF_OnClick);
            // 
            // imageListRibbonIcons
            // 
            this.imageListRibbonIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRibbonIcons.ImageStream")));
            this.imageListRibbonIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListRibbonIcons.Images.SetKeyName(0, "wrench.png");
            this.imageListRibbonIcons.Images.SetKeyName(1, "documents_empty.png");
            this.imageListRibbonIcons.Images.SetKeyName(2, "rentebex_client_logo_48.png");
            this.imageListRibbonIcons.Images.SetKeyName(3, "refresh.png");
            // 
            // adxRibbonButtonShowQueue
            // 
            resources.ApplyResources(this.adxRibbonButtonShowQueue, "adxRibbonButtonShowQueue");
            this.adxRibbonButtonShowQueue.Id = "adxRibbonButton_9c42390fe88b46d2b5ab6095803546c1";
            this.adxRibbonButtonShowQueue.Image = 1;
            this.adxRibbonButtonShowQueue.ImageList = this.imageListRibbonIcons;
            this.adxRibbonButtonShowQueue.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonShowQueue.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButtonShowQueue.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.adxRibbonButtonShowQueue.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonShowQueue_OnClick);
            // 
            // adxRibbonSeparator1
            // 
            this.adxRibbonSeparator1.Id = "adxRibbonSeparator_e4510763be5e436db3a521781fe3eb52";
            this.adxRibbonSeparator1.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonButtoniPaperConfig
            // 
            resources.ApplyResources(this.adxRibbonButtoniPaperConfig, "adxRibbonButtoniPaperConfig");
            this.adxRibbonButtoniPaperConfig.Id = "adxRibbonButton_e9f0499f331749bcbe19b48ec6ac43ec";
            this.adxRibbonButtoniPaperConfig.Image = 0;
            this.adxRibbonButtoniPaperConfig.ImageList = this.imageListRibbonIcons;
            this.adxRibbonButtoniPaperConfig.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtoniPaperConfig.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButtoniPaperConfig.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.adxRibbonButtoniPaperConfig.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtoniPaperConfig_OnClick);
            // 
            // adxRibbonButtonRefreshiPaperSettings
            // 
            resources.ApplyResources(this.adxRibbonButtonRefreshiPaperSettings, "adxRibbonButtonRefreshiPaperSettings");
            this.adxRibbonButtonRefreshiPaperSettings.Id = "adxRibbonButton_2856e5beeaf44e13af152f8d8e4c4f09";
            this.adxRibbonButtonRefreshiPaperSettings.Image = 3;
            this.adxRibbonButtonRefreshiPaperSettings.ImageList = this.imageListRibbonIcons;
            this.adxRibbonButtonRefreshiPaperSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonRefreshiPaperSettings.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButtonRefreshiPaperSettings.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.adxRibbonButtonRefreshiPaperSettings.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonRefreshiPaperSettings_OnClick);
            // 
            // adxRibbonSeparator2
            // 
            this.adxRibbonSeparator2.Id = "adxRibbonSeparator_9a2fad994af145dc81b7f2b694a12682";
            this.adxRibbonSeparator2.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonComboBoxiPaperStationery
            // 
            resources.ApplyResources(this.adxRibbonComboBoxiPaperStationery, "adxRibbonComboBoxiPaperStationery");
            this.adxRibbonComboBoxiPaperStationery.Id = "adxRibbonComboBox_0fdd997db74c4ff49f055e170d3b2d08";
            this.adxRibbonComboBoxiPaperStationery.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxiPaperStationery.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonComboBoxiPaperStationery.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxiPaperStationery_OnChange);
            // 
            // adxRibbonComboBoxActionProfile
            // 
            resources.ApplyResources(this.adxRibbonComboBoxActionProfile, "adxRibbonComboBoxActionProfile");
            this.adxRibbonComboBoxActionProfile.Id = "adxRibbonComboBox_391a811711284025b53ef2b24e5c197f";
            this.adxRibbonComboBoxActionProfile.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxActionProfile.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonComboBoxActionProfile.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxActionProfile_OnChange);
            // 
            // adxRibbonSeparator3
            // 
            this.adxRibbonSeparator3.Id = "adxRibbonSeparator_ade249e34cb14f199a9467e80b13271f";
            this.adxRibbonSeparator3.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonCheckBoxAskForOptions
            // 
            resources.ApplyResources(this.adxRibbonCheckBoxAskForOptions, "adxRibbonCheckBoxAskForOptions");
            this.adxRibbonCheckBoxAskForOptions.Id = "adxRibbonCheckBox_2bb4ac081df84586b2956f432aab61ce";
            this.adxRibbonCheckBoxAskForOptions.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonCheckBoxAskForOptions.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonCheckBoxAskForOptions_OnClick);
            // 
            // adxRibbonCheckBoxEnableFileQueue
            // 
            resources.ApplyResources(this.adxRibbonCheckBoxEnableFileQueue, "adxRibbonCheckBoxEnableFileQueue");
            this.adxRibbonCheckBoxEnableFileQueue.Id = "adxRibbonCheckBox_219b836b3fcf4cf0b7d81b99b2972581";
            this.adxRibbonCheckBoxEnableFileQueue.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonCheckBoxEnableFileQueue.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonCheckBoxEnableFileQueue_OnClick);
            // 
            // adxRibbonCheckBoxEmbedDocument
            // 
            resources.ApplyResources(this.adxRibbonCheckBoxEmbedDocument, "adxRibbonCheckBoxEmbedDocument");
            this.adxRibbonCheckBoxEmbedDocument.Id = "adxRibbonCheckBox_ce02b79e57694ba594b0437a2b6ef08c";
            this.adxRibbonCheckBoxEmbedDocument.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonCheckBoxEmbedDocument.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonCheckBoxEmbedDocument_OnClick);
            // 
            // adxRibbonSeparator4
            // 
            this.adxRibbonSeparator4.Id = "adxRibbonSeparator_fc88dd1f8c85475cbd45c48f0ede1ac3";
            this.adxRibbonSeparator4.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonTabMainiPaperPDF
            // 
            resources.ApplyResources(this.adxRibbonTabMainiPaperPDF, "adxRibbonTabMainiPaperPDF");
            this.adxRibbonTabMainiPaperPDF.Controls.Add(this.adxRibbonGroupMainRentebexPDFGrp);
            this.adxRibbonTabMainiPaperPDF.Id = "adxRibbonTab_004b20b4d4354e53b9282685dae5304c";
            this.adxRibbonTabMainiPaperPDF.IdMso = "TabHome";
            this.adxRibbonTabMainiPaperPDF.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonGroupMainRentebexPDFGrp
            // 
            this.adxRibbonGroupMainRentebexPDFGrp.Controls.Add(this.adxRibbonButtoniPaperPDF1);
            this.adxRibbonGroupMainRentebexPDFGrp.Id = "adxRibbonGroup_c79652e94c0c4ccc90ab314f960f80d0";
            this.adxRibbonGroupMainRentebexPDFGrp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupMainRentebexPDFGrp.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonButtoniPaperPDF1
            // 
            resources.ApplyResources(this.adxRibbonButtoniPaperPDF1, "adxRibbonButtoniPaperPDF1");
            this.adxRibbonButtoniPaperPDF1.Id = "adxRibbonButton_6beb1609e36e48c6bf67e34a1e9630a1";
            this.adxRibbonButtoniPaperPDF1.Image = 2;
            this.adxRibbonButtoniPaperPDF1.ImageList = this.imageListRibbonIcons;
            this.adxRibbonButtoniPaperPDF1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtoniPaperPDF1.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument | AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButtoniPaperPDF1.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.adxRibbonButtoniPaperPDF1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtoniPaperPDF1_OnClick);
            // 
            // AddinModule
            // 
            resources.ApplyResources(this, "$this");
            this.HandleShortcuts = true;
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel | AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
        }

        #endregion

        #region Add-in Express automatic code

        // Required by Add-in Express
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container lazily so the library can ask for it before or after
            // InitializeComponent has run.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// COM registration hooks; both delegate to the library, which uses the class Guid and
        /// ProgId.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXRegister(t);
        }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }
        #endregion
        /// <summary>
        /// Returns null when the library's current module is not an AddinModule, because of the as
        /// cast.
        /// </summary>
        public static AddinModule CurrentInstance
        {
            get
            {
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }
        /// <summary>
        /// Null when the host is Excel, and ExcelApp is null when the host is Word; the export
        /// handlers use this to choose the Word or Excel path.
        /// </summary>
        public Microsoft.Office.Interop.Word._Application WordApp
        {
            get
            {
                return HostApplication as Microsoft.Office.Interop.Word._Application;
            }
        }
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get
            {
                return HostApplication as Microsoft.Office.Interop.Excel._Application;
            }
        }
        /// <summary>
        /// Sets the title in Utils when the add-in is initialized, before the startup sequence
        /// runs.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            Utils.AppTitle = "renteBex Office Plugin";            
        }

        /// <summary>
        /// Runs the startup sequence only when CheckiPaperStatus reports true; otherwise every
        /// control stays disabled and nothing is loaded. Any exception stops the remaining steps
        /// silently, which can leave the lists filled but the options not yet mirrored.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (CheckiPaperStatus())
            {
                try
                {
                    FillStationaries();
                    FillActionProfiles();
                    SetStationeryActionProfile();
                    SetiPaperUIOptions();
                    EnableActions();
                    EnableUIEmbedOption();
                    adxRibbonComboBoxActionProfile.SuperTip = GetActionsList();
                    // Old file cleanup runs only when the stored DeleteTempFiles option is set,
                    // and uses EmbedFolder as the folder whose empty subfolders are removed.
                    if (renteBexMethods.DeleteTempFiles) DeleteTempFiles(new System.IO.DirectoryInfo(renteBexMethods.EmbedFolder));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The first item is always the noneValue resource, used as both caption and id to mean "no
        /// stationery"; a null or empty result from GetStationaries leaves only that item. Each
        /// returned name is used as both caption and id.
        /// </summary>
        private void FillStationaries()
        {
            adxRibbonComboBoxiPaperStationery.Items.Clear();
            ADXRibbonItem item = new ADXRibbonItem();
            item.Caption = Resources.noneValue;
            item.Id = Resources.noneValue;
            item.ImageTransparentColor = Color.Transparent;
            adxRibbonComboBoxiPaperStationery.Items.Add(item);
            string[] stationaries = renteBexMethods.GetStationaries();
            if (stationaries != null && stationaries.Length > 0)
            {
                foreach (string stationary in stationaries)
                {
                    ADXRibbonItem listItem = new ADXRibbonItem();
                    listItem.Caption = stationary;
                    listItem.Id = stationary;
                    listItem.ImageTransparentColor = Color.Transparent;
                    adxRibbonComboBoxiPaperStationery.Items.Add(listItem);
                }
            }
        }

        /// <summary>
        /// Unlike the stationery list, no "none" entry is added, so a null or empty result leaves
        /// the combo with no items; SetStationeryActionProfile then leaves its text unchanged.
        /// </summary>
        private void FillActionProfiles()
        {
            adxRibbonComboBoxActionProfile.Items.Clear();
            string[] actionProfiles = renteBexMethods.GetActionProfiles();
            if (actionProfiles != null && actionProfiles.Length > 0)
            {
                foreach (string actionProfile in actionProfiles)
                {
                    ADXRibbonItem listItem = new ADXRibbonItem();
                    listItem.Caption = actionProfile;
                    listItem.Id = actionProfile;
                    listItem.ImageTransparentColor = Color.Transparent;
                    adxRibbonComboBoxActionProfile.Items.Add(listItem);
                }
            }
        }

        /// <summary>
        /// Builds one line per action, "✓ name" when enabled and "x name" otherwise, joined with
        /// CRLF. For two actions, "Mail" enabled and "Archive" disabled, the result is "✓ Mail\r\nx
        /// Archive" once the trailing CRLF is trimmed; a count of zero returns an empty string.
        /// </summary>
        private string GetActionsList()
        {
            string text = string.Empty;
            int count = renteBexMethods.GetActionsCount();
            for (int i = 0; i < count; i++)
            {
                string displayName = renteBexMethods.GetActionDisplayNameByIndex(i);
                string check = renteBexMethods.IsActionEnabledByIndex(i) ? checkedMark : "x";
                text += check + " " + displayName + "\r\n";
            }
            if (!string.IsNullOrEmpty(text))
            {
                text = text.TrimEnd(new char[] { '\r', '\n' });
            }
            return text;
        }

        /// <summary>
        /// Restores the saved selections: an empty saved stationery selects the noneValue entry,
        /// and an empty saved profile falls back to the first list item, or leaves the text as it
        /// is when the list is empty.
        /// </summary>
        private void SetStationeryActionProfile()
        {
            string stationery = renteBexMethods.GetSelectedStationery();
            if (!string.IsNullOrEmpty(stationery))
            {
                adxRibbonComboBoxiPaperStationery.Text = stationery;
            }
            else
            {
                adxRibbonComboBoxiPaperStationery.Text = Resources.noneValue;
            }
            string actionProfile = renteBexMethods.GetCurrentActionProfile();
            if (!string.IsNullOrEmpty(actionProfile))
            {
                adxRibbonComboBoxActionProfile.Text = actionProfile;
            }
            else
            {
                if (adxRibbonComboBoxActionProfile.Items.Count > 0)
                {
                    adxRibbonComboBoxActionProfile.Text = adxRibbonComboBoxActionProfile.Items[0].Caption;
                }
            }
        }

        /// <summary>
        /// Acts only when embedding is on, enabling the checkbox when a folder is set and disabling
        /// it when not; with embedding off the checkbox's Enabled state is left untouched. Errors
        /// are shown rather than thrown.
        /// </summary>
        private void EnableUIEmbedOption()
        {
            try
            {
                if (renteBexMethods.EmbedSourceDoc)
                {
                    if (string.IsNullOrEmpty(renteBexMethods.EmbedFolder))
                        adxRibbonCheckBoxEmbedDocument.Enabled = false;
                    else
                        adxRibbonCheckBoxEmbedDocument.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
        }

        /// <summary>
        /// A stationery can force an action profile: with "none" selected, or a stationery with no
        /// linked profile, the profile combo stays editable; otherwise the linked profile is
        /// written into the combo and the combo is locked. For example, a stationery linked to
        /// profile "Default" sets the combo to "Default" and disables it.
        /// </summary>
        private void EnableActions()
        {
            if (adxRibbonComboBoxiPaperStationery.Text == Resources.noneValue)
            {
                adxRibbonComboBoxActionProfile.Enabled = true;
            }
            else
            {
                string actionProfile = renteBexMethods.GetLinkedActionProfile(adxRibbonComboBoxiPaperStationery.Text);
                if (string.IsNullOrEmpty(actionProfile))
                {
                    adxRibbonComboBoxActionProfile.Enabled = true;
                }
                else
                {
                    // The flag brackets the assignment so that the profile change handler does not
                    // save the linked value as if the user had picked it.
                    loadLinkedAction = true;
                    adxRibbonComboBoxActionProfile.Text = actionProfile;
                    loadLinkedAction = false;
                    adxRibbonComboBoxActionProfile.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Switches every interactive control together; separators and tabs are not touched.
        /// </summary>
        private void EnableiPaperFunctions(bool enable)
        {
            adxRibbonButtoniPaperPDF.Enabled = enable;
            adxRibbonButtoniPaperPDF1.Enabled = enable;
            adxRibbonButtonShowQueue.Enabled = enable;
            adxRibbonButtoniPaperConfig.Enabled = enable;
            adxRibbonButtonRefreshiPaperSettings.Enabled = enable;
            adxRibbonComboBoxiPaperStationery.Enabled = enable;
            adxRibbonComboBoxActionProfile.Enabled = enable;
            adxRibbonCheckBoxAskForOptions.Enabled = enable;
            adxRibbonCheckBoxEnableFileQueue.Enabled = enable;
            adxRibbonCheckBoxEmbedDocument.Enabled = enable;
        }

        /// <summary>
        /// GetiPaperUIOptions and ReadRegistry both run before the flags are copied into the
        /// checkboxes; the embed checkbox is disabled whenever EmbedFolder is empty, whatever its
        /// pressed state.
        /// </summary>
        private void SetiPaperUIOptions()
        {
            renteBexMethods.GetiPaperUIOptions();
            renteBexMethods.ReadRegistry();
            adxRibbonCheckBoxAskForOptions.Pressed = renteBexMethods.AskOptions;
            adxRibbonCheckBoxEnableFileQueue.Pressed = renteBexMethods.EnableQueue;
            adxRibbonCheckBoxEmbedDocument.Pressed = renteBexMethods.EmbedSourceDoc;
            if (string.IsNullOrEmpty(renteBexMethods.EmbedFolder))
                adxRibbonCheckBoxEmbedDocument.Enabled = false;
            else
                adxRibbonCheckBoxEmbedDocument.Enabled = true;
        }

        /// <summary>
        /// Enables or disables the whole ribbon from the service status and returns that status, so
        /// the caller can skip loading anything when it is false.
        /// </summary>
        private bool CheckiPaperStatus()
        {
            bool rentebexStarted = renteBexMethods.CheckIsStartedRentebex();
            EnableiPaperFunctions(rentebexStarted);
            return rentebexStarted;
        }

        /// <summary>
        /// Looks for Office's UILanguage value in this order: current user 16.0, local machine
        /// 16.0, local machine 15.0, then current user and local machine for 14.0 and for 12.0; the
        /// first key that opens wins, even if it has no UILanguage value.
        /// </summary>
        private void SetThreadLanguage()
        {
            try
            {
                int threadLanguage = 1033;
                string keyName = @"Software\Microsoft\Office\16.0\Common\LanguageResources";
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(keyName);
                if (regKey == null)
                {
                    keyName = @"Software\Microsoft\Office\16.0\Common\LanguageResources";
                    regKey = Registry.LocalMachine.OpenSubKey(keyName);
                    if (regKey == null)
                    {
                        keyName = @"Software\Microsoft\Office\15.0\Common\LanguageResources";
                        regKey = Registry.LocalMachine.OpenSubKey(keyName);
                        if (regKey == null)
                        {
                            keyName = @"Software\Microsoft\Office\14.0\Common\LanguageResources";
                            regKey = Registry.CurrentUser.OpenSubKey(keyName);
                            if (regKey == null)
                            {
                                keyName = @"Software\Microsoft\Office\14.0\Common\LanguageResources";
                                regKey = Registry.LocalMachine.OpenSubKey(keyName);
                                if (regKey == null)
                                {
                                    keyName = @"Software\Microsoft\Office\12.0\Common\LanguageResources";
                                    regKey = Registry.CurrentUser.OpenSubKey(keyName);
                                    if (regKey == null)
                                    {
                                        keyName = @"Software\Microsoft\Office\12.0\Common\LanguageResources";
                                        regKey = Registry.LocalMachine.OpenSubKey(keyName);
                                    }
                                }
                            }
                        }
                    }
                }
                if (regKey != null)
                {
                    // The using block closes the registry key once the value is read.
                    using (regKey)
                    {
                        if (regKey.GetValue("UILanguage") != null)
                        {
                            // The cast expects a DWORD; a value of another type throws, the
                            // exception is swallowed below, and the thread keeps its existing UI
                            // culture.
                            threadLanguage = (int)regKey.GetValue("UILanguage");
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(threadLanguage);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Needs a document that has a file name. The source copy goes to
        /// EmbedFolder\&lt;guid&gt;\&lt;name&gt;&lt;EXT upper-cased&gt; and the PDF to
        /// &lt;temp&gt;\&lt;guid&gt;\&lt;name&gt;.PDF; for C:\Docs\Report.docx that gives
        /// EmbedFolder\{guid1}\Report.DOCX and &lt;temp&gt;\{guid2}\Report.PDF. A new GUID folder
        /// per run keeps files with the same name apart.
        /// </summary>
        private void ProcessWordDocumentWithiPaper(Microsoft.Office.Interop.Word.Document doc)
        {
            if (doc != null && doc.FullName.Length > 0)
            {
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(doc.FullName);
                string originalFileCopy = Path.Combine(Path.Combine(renteBexMethods.EmbedFolder,Guid.NewGuid().ToString()), fileNameWithoutExt + Path.GetExtension(doc.FullName).ToUpper());
                string pdfFile = Path.Combine(Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString()), fileNameWithoutExt + ".PDF");
                if (renteBexMethods.EmbedSourceDoc)
                {
                    try
                    {
                        if (!System.IO.Directory.Exists(renteBexMethods.EmbedFolder))
                        {
                            System.IO.Directory.CreateDirectory(renteBexMethods.EmbedFolder);
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    try
                    {
                        string pdfDir = Path.GetDirectoryName(pdfFile);
                        if (!System.IO.Directory.Exists(pdfDir))
                        {
                            System.IO.Directory.CreateDirectory(pdfDir);
                        }
                    }
                    catch
                    {
                    }
                    // Exports the whole document's content as PDF without opening it afterwards,
                    // optimized for print, with document properties off, IRM kept, no bookmarks,
                    // structure tags on, bitmaps for missing fonts and no ISO 19005-1 output; From
                    // and To are ignored for a whole-document range. A failed export is swallowed,
                    // and the File.Exists check below then skips ProcessFile.
                    doc.ExportAsFixedFormat(pdfFile, WdExportFormat.wdExportFormatPDF, false, WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportAllDocument, 1, 1, WdExportItem.wdExportDocumentContent, false, true, WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, false, System.Type.Missing);
                }
                catch
                {
                }
                if (renteBexMethods.EmbedSourceDoc)
                {
                    try
                    {
                        string origDir = Path.GetDirectoryName(originalFileCopy);
                        if (!System.IO.Directory.Exists(origDir))
                        {
                            System.IO.Directory.CreateDirectory(origDir);
                        }
                    }
                    catch
                    {
                    }
                    // This copy is outside any try, so a failure here propagates to
                    // ProcessWordDocument, which shows the error, and the PDF is not passed on.
                    System.IO.File.Copy(doc.FullName, originalFileCopy);
                }
                // The source copy path is passed only when embedding is on and the copy exists,
                // otherwise an empty string; a false result from ProcessFile shows the
                // failedProcessFile message.
                if (System.IO.File.Exists(pdfFile))
                    if (!renteBexMethods.ProcessFile(pdfFile, (renteBexMethods.EmbedSourceDoc && System.IO.File.Exists(originalFileCopy)) ? originalFileCopy : ""))
                        Utils.DisplayError(Resources.failedProcessFile, null);
            }
        }

        /// <summary>
        /// This mirrors the Word path, but for workbooks. The copy keeps the workbook's extension.
        /// </summary>
        private void ProcessExcelDocumentWithiPaper(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // Returns without doing anything for a workbook with an empty FullName.
            if (workbook != null && workbook.FullName.Length > 0)
            {
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(workbook.FullName);
                string originalFileCopy = Path.Combine(Path.Combine(renteBexMethods.EmbedFolder, Guid.NewGuid().ToString()), fileNameWithoutExt + Path.GetExtension(workbook.FullName).ToUpper());
                string pdfFile = Path.Combine(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), fileNameWithoutExt + ".PDF");
                if (renteBexMethods.EmbedSourceDoc)
                {
                    try
                    {
                        if (!System.IO.Directory.Exists(renteBexMethods.EmbedFolder))
                        {
                            System.IO.Directory.CreateDirectory(renteBexMethods.EmbedFolder);
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    try
                    {
                        string pdfDir = Path.GetDirectoryName(pdfFile);
                        if (!System.IO.Directory.Exists(pdfDir))
                        {
                            System.IO.Directory.CreateDirectory(pdfDir);
                        }
                    }
                    catch
                    {
                    }
                    // Every optional export argument is passed as Type.Missing, so Excel's
                    // defaults apply for quality, properties, print areas, page range and opening
                    // after export.
                    workbook.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, pdfFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                catch
                {
                }
                if (renteBexMethods.EmbedSourceDoc)
                {
                    try
                    {
                        string origDir = Path.GetDirectoryName(originalFileCopy);
                        if (!System.IO.Directory.Exists(origDir))
                        {
                            System.IO.Directory.CreateDirectory(origDir);
                        }
                    }
                    catch
                    {
                    }
                    // As on the Word path, a failed copy is not caught here and ends the export in
                    // ProcessExcelDocument's error handler.
                    System.IO.File.Copy(workbook.FullName, originalFileCopy);
                }
                if (System.IO.File.Exists(pdfFile))
                    if (!renteBexMethods.ProcessFile(pdfFile, (renteBexMethods.EmbedSourceDoc && System.IO.File.Exists(originalFileCopy)) ? originalFileCopy : ""))
                        Utils.DisplayError(Resources.failedProcessFile, null);
            }
        }

        /// <summary>
        /// Runs in two passes. The first deletes every file anywhere under EmbedFolder whose last
        /// access time is older than OlderThenDays days; the second deletes direct subfolders of
        /// the folder argument that hold no files of their own. Every delete failure is swallowed,
        /// so a locked file or folder is simply kept for a later run.
        /// </summary>
        private void DeleteTempFiles(System.IO.DirectoryInfo folder)
        {
            if (renteBexMethods.EmbedFolder.Length > 0 && Directory.Exists(renteBexMethods.EmbedFolder)) 
            {
                try
                {
                    string[] filesToCheck = Directory.GetFiles(renteBexMethods.EmbedFolder, "*.*", SearchOption.AllDirectories);
                    if (filesToCheck != null && filesToCheck.Length > 0)
                    {
                        foreach (string file in filesToCheck)
                        {
                            if (File.Exists(file))
                            {
                                bool deleteFile = false;
                                FileInfo fileToDelete = new FileInfo(file);
                                // With OlderThenDays set to 7, a file last accessed 10 days ago is
                                // deleted and one accessed 3 days ago is kept; a value of 0 makes
                                // the cutoff the current time.
                                if (fileToDelete.LastAccessTime < DateTime.Now.AddDays(-renteBexMethods.OlderThenDays)) deleteFile = true;
                                if (deleteFile)
                                {
                                    try
                                    {
                                        File.Delete(file);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {    
                }
            }
            
            try
            {
                if (folder.GetDirectories() != null && folder.GetDirectories().Length > 0)
                {
                    //code to remove the inner directories
                    foreach (System.IO.DirectoryInfo di in folder.GetDirectories())
                    {
                        // Only files directly inside the subfolder are counted, and
                        // Directory.Delete is not recursive, so a subfolder that still holds
                        // subfolders throws and the error is swallowed.
                        if (di.GetFiles().Length == 0)
                        {
                            try
                            {
                                Directory.Delete(di.FullName);
                            }
                            catch
                            {
                            }
                        }
                    }                    
                }
            }
            catch
            {
                //do nothing
            }

        }

        /// <summary>
        /// Reloads both lists, the saved selections, the option checkboxes and the supertip without
        /// rechecking the service status or calling EnableActions, so the profile combo keeps
        /// whatever lock state it already had. The cursor is restored after the catch, so it also
        /// comes back after an error.
        /// </summary>
        private void RefreshiPaperSettings()
        {
            SetCursor(Cursors.WaitCursor.Handle);
            try
            {
                FillStationaries();
                FillActionProfiles();
                SetStationeryActionProfile();
                renteBexMethods.GetiPaperUIOptions();
                SetiPaperUIOptions();
                adxRibbonComboBoxActionProfile.SuperTip = GetActionsList();
            }
            catch(Exception ex)
            {
                Utils.DisplayError("", ex);
            }
            SetCursor(Cursors.Default.Handle);
        }

        /// <summary>
        /// Refuses to export when embedding is on but no embed folder is set. ActiveDocument raises
        /// a COM error when no document is open, which the catch shows as an error.
        /// </summary>
        private void ProcessWordDocument()
        {
            SetCursor(Cursors.WaitCursor.Handle);
            Microsoft.Office.Interop.Word.Document activeDoc = null;
            if (renteBexMethods.EmbedSourceDoc && string.IsNullOrEmpty(renteBexMethods.EmbedFolder))
            {
                Utils.DisplayError(Resources.embedFolderEmpty, null);
                return;
            }
            try
            {
                activeDoc = WordApp.ActiveDocument;
                // An empty Path means the document has never been saved, so the user is asked for
                // a location first, and a cancel sends nothing. Saved documents are saved in place
                // so that the export reflects the current content.
                if (activeDoc.Path.Length == 0)
                {
                    using (SaveFileDialog sfd = new SaveFileDialog())
                    {
                        sfd.FileName = activeDoc.FullName;
                        sfd.Filter = "Word Document (*.docx)|*.docx";
                        // A cancelled dialog returns from inside the try, so the finally block
                        // still releases the document and restores the cursor.
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            activeDoc.SaveAs(sfd.FileName);
                        }                                                    
                        else return;
                    }
                }
                else
                {
                    // Saving with no arguments keeps the current file name and format, so the
                    // export and the source copy both use the saved content.
                    activeDoc.SaveAs2();
                }
                SetCursor(Cursors.WaitCursor.Handle);
                // By this point the document has a file name, so the FullName check in
                // ProcessWordDocumentWithiPaper passes.
                ProcessWordDocumentWithiPaper(activeDoc);
                SetCursor(Cursors.Default.Handle);
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
            finally
            {
                try
                {
                    // Release failures are ignored so that the cursor is always restored.
                    if (activeDoc != null) Marshal.ReleaseComObject(activeDoc);
                }
                catch
                {
                }
                SetCursor(Cursors.Default.Handle);
            }
        }

        /// <summary>
        /// Same flow as ProcessWordDocument but for the active workbook: check the embed folder,
        /// save or ask for a location, export, then release the COM object and restore the cursor.
        /// </summary>
        private void ProcessExcelDocument()
        {
            SetCursor(Cursors.WaitCursor.Handle);
            Microsoft.Office.Interop.Excel.Workbook activeDoc = null;
            if (renteBexMethods.EmbedSourceDoc && string.IsNullOrEmpty(renteBexMethods.EmbedFolder))
            {
                Utils.DisplayError(Resources.embedFolderEmpty, null);
                return;
            }
            try
            {
                // ActiveWorkbook is null when no workbook is open; reading Path then throws, and
                // the catch shows the error.
                activeDoc = ExcelApp.ActiveWorkbook;                
                if (activeDoc.Path.Length == 0)
                {
                    using (SaveFileDialog sfd = new SaveFileDialog())
                    {
                        sfd.FileName = activeDoc.FullName;
                        sfd.Filter = "Excel Document (*.xlsx)|*.xlsx";
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            activeDoc.SaveAs(sfd.FileName);
                        }
                        else return;
                    }
                }
                else
                {
                    // Save keeps the workbook's current name and format, so the export reflects
                    // its current content.
                    activeDoc.Save();
                }
                SetCursor(Cursors.WaitCursor.Handle);
                ProcessExcelDocumentWithiPaper(activeDoc);
                SetCursor(Cursors.Default.Handle);
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
            finally
            {
                try
                {
                    if (activeDoc != null) Marshal.ReleaseComObject(activeDoc);
                }
                catch
                {
                }
                SetCursor(Cursors.Default.Handle);
            }
        }
        /// <summary>
        /// After the modal config dialog closes, the selections, options, combo lock and embed
        /// checkbox are re-read from the stored settings; the lists themselves are not refilled, so
        /// new entries appear only after a refresh.
        /// </summary>
        private void adxRibbonButtoniPaperConfig_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            SetCursor(Cursors.WaitCursor.Handle);
            try
            {
                using (renteBexConfig rentebexConfig = new renteBexConfig())
                {
                    rentebexConfig.ShowDialog();
                }

                SetStationeryActionProfile();
                SetiPaperUIOptions();
                EnableActions();
                EnableUIEmbedOption();
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
            finally
            {
                SetCursor(Cursors.Default.Handle);
            }
        }

        private void adxRibbonButtonRefreshiPaperSettings_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            RefreshiPaperSettings();
        }

        /// <summary>
        /// Errors from opening the queue are shown instead of being passed up to the ribbon.
        /// </summary>
        private void adxRibbonButtonShowQueue_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            try
            {
                renteBexMethods.ShowFileQueue();
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
        }

        /// <summary>
        /// The host is either Word or Excel, so only one of the two branches runs.
        /// </summary>
        private void adxRibbonButtoniPaperPDF_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            if (WordApp != null)
                ProcessWordDocument();
            if (ExcelApp != null)
                ProcessExcelDocument();
        }

        /// <summary>
        /// Home tab button; behaves exactly like the export button on the custom tab.
        /// </summary>
        private void adxRibbonButtoniPaperPDF1_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            if (WordApp != null)
                ProcessWordDocument();
            if (ExcelApp != null)
                ProcessExcelDocument();
        }

        /// <summary>
        /// EnableActions runs first so that, when the new stationery has a linked profile, that
        /// profile is already in the combo when both values are saved together.
        /// </summary>
        private void adxRibbonComboBoxiPaperStationery_OnChange(object sender, AddinExpress.MSO.IRibbonControl Control, string text)
        {
            try
            {
                EnableActions();
                renteBexMethods.SetStationeryActionProfile(adxRibbonComboBoxiPaperStationery.Text, adxRibbonComboBoxActionProfile.Text);
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
        }

        /// <summary>
        /// The supertip is rebuilt after every profile change, including one set through a linked
        /// stationery, while the selection itself is saved only for user changes.
        /// </summary>
        private void adxRibbonComboBoxActionProfile_OnChange(object sender, AddinExpress.MSO.IRibbonControl Control, string text)
        {
            try
            {
                if (!loadLinkedAction)
                {
                    renteBexMethods.SetStationeryActionProfile(adxRibbonComboBoxiPaperStationery.Text, adxRibbonComboBoxActionProfile.Text);
                }
                adxRibbonComboBoxActionProfile.SuperTip = GetActionsList();
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
        }

        /// <summary>
        /// Saves the checkbox's new pressed state as the ask-for-options setting.
        /// </summary>
        private void adxRibbonCheckBoxAskForOptions_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            try
            {
                if (renteBexMethods != null)
                {
                    renteBexMethods.EnableAskOption(adxRibbonCheckBoxAskForOptions.Pressed);
                }
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
        }

        /// <summary>
        /// Saves the checkbox's new pressed state as the file queue setting.
        /// </summary>
        private void adxRibbonCheckBoxEnableFileQueue_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            try
            {
                if (renteBexMethods != null)
                {
                    renteBexMethods.EnableFileQueue(adxRibbonCheckBoxEnableFileQueue.Pressed);
                }
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
        }

        /// <summary>
        /// With no embed folder set, the user is warned and the checkbox is disabled, yet the
        /// pressed state is still stored in EmbedSourceDoc and written to the registry; the export
        /// methods then stop at their own embed folder check.
        /// </summary>
        private void adxRibbonCheckBoxEmbedDocument_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            try
            {
                if (string.IsNullOrEmpty(renteBexMethods.EmbedFolder))
                {
                    Utils.DisplayError(Resources.embedFolderEmpty, null);
                    adxRibbonCheckBoxEmbedDocument.Enabled = false;
                }
                this.renteBexMethods.EmbedSourceDoc = adxRibbonCheckBoxEmbedDocument.Pressed;
                this.renteBexMethods.WriteRegistry();
            }
            catch (Exception ex)
            {
                Utils.DisplayError("", ex);
            }
        }
    }
}
