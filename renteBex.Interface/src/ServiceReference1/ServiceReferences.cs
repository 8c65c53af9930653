namespace renteBex.Interface.ServiceReference1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class IiPaperWebServiceClient : System.ServiceModel.ClientBase<renteBex.Interface.ServiceReference1.IiPaperWebService>, renteBex.Interface.ServiceReference1.IiPaperWebService {
        
        public IiPaperWebServiceClient() {
        }
        
        public IiPaperWebServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IiPaperWebServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IiPaperWebServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IiPaperWebServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool ImportSettings(string settingsFilePath) {
            return base.Channel.ImportSettings(settingsFilePath);
        }
        
        public bool ExportSettings(string settingsFilePath) {
            return base.Channel.ExportSettings(settingsFilePath);
        }
        
        public bool IsClient() {
            return base.Channel.IsClient();
        }
        
        public void ExitApp() {
            base.Channel.ExitApp();
        }
        
        public string[] EnumStationeries() {
            return base.Channel.EnumStationeries();
        }
        
        public bool SelectStationery(string name) {
            return base.Channel.SelectStationery(name);
        }
        
        public string[] EnumActions() {
            return base.Channel.EnumActions();
        }
        
        public bool IsActionEnabled(string name) {
            return base.Channel.IsActionEnabled(name);
        }
        
        public void EnableAction(string name, bool enable) {
            base.Channel.EnableAction(name, enable);
        }
        
        public bool SetActionPropertyString(string action, string name, string value) {
            return base.Channel.SetActionPropertyString(action, name, value);
        }
        
        public bool SetActionPropertyBool(string action, string name, bool value) {
            return base.Channel.SetActionPropertyBool(action, name, value);
        }
        
        public bool SetActionPropertyInt32(string action, string name, int value) {
            return base.Channel.SetActionPropertyInt32(action, name, value);
        }
        
        public string GetActionPropertyString(string action, string name) {
            return base.Channel.GetActionPropertyString(action, name);
        }
        
        public bool GetActionPropertyBool(string action, string name) {
            return base.Channel.GetActionPropertyBool(action, name);
        }
        
        public int GetActionPropertyInt32(string action, string name) {
            return base.Channel.GetActionPropertyInt32(action, name);
        }
        
        public bool IsAskOptionsEnabled() {
            return base.Channel.IsAskOptionsEnabled();
        }
        
        public void EnableAskOptions(bool enable) {
            base.Channel.EnableAskOptions(enable);
        }
        
        public bool IsQueueEnabled() {
            return base.Channel.IsQueueEnabled();
        }
        
        public void EnableQueue(bool enable) {
            base.Channel.EnableQueue(enable);
        }
        
        public bool ProcessQueue() {
            return base.Channel.ProcessQueue();
        }
        
        public bool IsDropZoneDisplayed() {
            return base.Channel.IsDropZoneDisplayed();
        }
        
        public void ShowDropZone(bool show) {
            base.Channel.ShowDropZone(show);
        }
        
        public int ProcessFile(string pdfFile, string attachmentFile) {
            return base.Channel.ProcessFile(pdfFile, attachmentFile);
        }

        public string GetSelectedStationery()
        {
            return base.Channel.GetSelectedStationery();
        }

        public bool IsAutoStationerySelectionEnabled()
        {
            return base.Channel.IsAutoStationerySelectionEnabled();
        }

        public void EnableAutoStationerySelection(bool enable)
        {
            base.Channel.EnableAutoStationerySelection(enable);
        }

        public bool IsStartDocumentDetectionEnabled()
        {
            return base.Channel.IsStartDocumentDetectionEnabled();
        }

        public void EnableStartDocumentDetection(bool enable)
        {
            base.Channel.EnableStartDocumentDetection(enable);
        }

        public string GetSelectedStationeryPath()
        {
            return base.Channel.GetSelectedStationeryPath();
        }

        public string GetStationeryPath(string name)
        {
            return base.Channel.GetStationeryPath(name);
        }

        public bool LoadActionsFromXML(string xml)
        {
            return base.Channel.LoadActionsFromXML(xml);
        }

        public string[] GetActionProfiles()
        {
            return base.Channel.GetActionProfiles();
        }

        public string GetCurrentActionProfile()
        {
            return base.Channel.GetCurrentActionProfile();
        }

        public void SetCurrentActionProfile(string actionProfile)
        {
            base.Channel.SetCurrentActionProfile(actionProfile);
        }

        public void ConfigureStationeryPlugin()
        {
            base.Channel.ConfigureStationeryPlugin();
        }

        public int GetStationeryRepeatLastPages(string name)
        {
            return base.Channel.GetStationeryRepeatLastPages(name);
        }

        public void SetStationeryRepeatLastPages(string name, int value)
        {
            base.Channel.SetStationeryRepeatLastPages(name, value);
        }

        public bool GetStationeryIsOverlay(string name)
        {
            return base.Channel.GetStationeryIsOverlay(name);
        }

        public void SetStationeryIsOverlay(string name, bool value)
        {
            base.Channel.SetStationeryIsOverlay(name, value);
        }

        public bool GetStationeryDoNotApplyDiffOrientation(string name)
        {
            return base.Channel.GetStationeryDoNotApplyDiffOrientation(name);
        }

        public void SetStationeryDoNotApplyDiffOrientation(string name, bool value)
        {
            base.Channel.SetStationeryDoNotApplyDiffOrientation(name, value);
        }

        public string GetStationerySkipPageRange(string name)
        {
            return base.Channel.GetStationerySkipPageRange(name);
        }

        public void SetStationerySkipPageRange(string name, string range)
        {
            base.Channel.SetStationerySkipPageRange(name, range);
        }

        public string GetStationeryActionProfile(string name)
        {
            return base.Channel.GetStationeryActionProfile(name);
        }

        public bool SetStationeryActionProfile(string stationeryName, string actionProfileName)
        {
            return base.Channel.SetStationeryActionProfile(stationeryName, actionProfileName);
        }

        public string[] GetActionPropertyNames(string actionName)
        {
            return base.Channel.GetActionPropertyNames(actionName);
        }

        public bool AddActionProfile(string name, string xmlContent)
        {
            return base.Channel.AddActionProfile(name, xmlContent);
        }

        public bool RemoveActionProfile(string name)
        {
            return base.Channel.RemoveActionProfile(name);
        }

        public bool LoadActionProfileFromXml(string name, string xmlContent)
        {
            return base.Channel.LoadActionProfileFromXml(name, xmlContent);
        }

        public string SaveActionProfileToXml(string name)
        {
            return base.Channel.SaveActionProfileToXml(name);
        }

        public int GetActionsCount()
        {
            return base.Channel.GetActionsCount();
        }

        public string GetActionDisplayNameByIndex(int index)
        {
            return base.Channel.GetActionDisplayNameByIndex(index);
        }

        public string GetActionNameByIndex(int index)
        {
            return base.Channel.GetActionNameByIndex(index);
        }

        public bool EnableActionByIndex(int index, bool enable)
        {
            return base.Channel.EnableActionByIndex(index, enable);
        }

        public bool IsActionEnabledByIndex(int index)
        {
            return base.Channel.IsActionEnabledByIndex(index);
        }

        public string[] GetActionPropertyNamesByIndex(int index)
        {
            return base.Channel.GetActionPropertyNamesByIndex(index);
        }

        public string GetActionPropertyValueByIndex(int index, string propertyName)
        {
            return base.Channel.GetActionPropertyValueByIndex(index, propertyName);
        }

        public bool SetActionPropertyValueByIndex(int index, string propertyName, string propertyValue)
        {
            return base.Channel.SetActionPropertyValueByIndex(index, propertyName, propertyValue);
        }
    }
}

namespace renteBex.Interface.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IiPaperWebService")]
    public interface IiPaperWebService {
    
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ImportSettings", ReplyAction="http://tempuri.org/IiPaperWebService/ImportSettingsResponse")]
        bool ImportSettings(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ExportSettings", ReplyAction="http://tempuri.org/IiPaperWebService/ExportSettingsResponse")]
        bool ExportSettings(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsClient", ReplyAction="http://tempuri.org/IiPaperWebService/IsClientResponse")]
        bool IsClient();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ExitApp", ReplyAction="http://tempuri.org/IiPaperWebService/ExitAppResponse")]
        void ExitApp();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnumStationeries", ReplyAction="http://tempuri.org/IiPaperWebService/EnumStationeriesResponse")]
        string[] EnumStationeries();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SelectStationery", ReplyAction="http://tempuri.org/IiPaperWebService/SelectStationeryResponse")]
        bool SelectStationery(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnumActions", ReplyAction="http://tempuri.org/IiPaperWebService/EnumActionsResponse")]
        string[] EnumActions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsActionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsActionEnabledResponse")]
        bool IsActionEnabled(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAction", ReplyAction="http://tempuri.org/IiPaperWebService/EnableActionResponse")]
        void EnableAction(string name, bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyString", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyStringResponse")]
        bool SetActionPropertyString(string action, string name, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyBool", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyBoolResponse")]
        bool SetActionPropertyBool(string action, string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyInt32", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyInt32Response")]
        bool SetActionPropertyInt32(string action, string name, int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyString", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyStringResponse")]
        string GetActionPropertyString(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyBool", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyBoolResponse")]
        bool GetActionPropertyBool(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyInt32", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyInt32Response")]
        int GetActionPropertyInt32(string action, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsAskOptionsEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsAskOptionsEnabledResponse")]
        bool IsAskOptionsEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAskOptions", ReplyAction="http://tempuri.org/IiPaperWebService/EnableAskOptionsResponse")]
        void EnableAskOptions(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsQueueEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsQueueEnabledResponse")]
        bool IsQueueEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableQueue", ReplyAction="http://tempuri.org/IiPaperWebService/EnableQueueResponse")]
        void EnableQueue(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ProcessQueue", ReplyAction="http://tempuri.org/IiPaperWebService/ProcessQueueResponse")]
        bool ProcessQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsDropZoneDisplayed", ReplyAction="http://tempuri.org/IiPaperWebService/IsDropZoneDisplayedResponse")]
        bool IsDropZoneDisplayed();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ShowDropZone", ReplyAction="http://tempuri.org/IiPaperWebService/ShowDropZoneResponse")]
        void ShowDropZone(bool show);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ProcessFile", ReplyAction="http://tempuri.org/IiPaperWebService/ProcessFileResponse")]
        int ProcessFile(string pdfFile, string attachmentFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetSelectedStationery", ReplyAction="http://tempuri.org/IiPaperWebService/GetSelectedStationeryResponse")]
        string GetSelectedStationery();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsAutoStationerySelectionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsAutoStationerySelectionEnabledResponse")]
        bool IsAutoStationerySelectionEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableAutoStationerySelection", ReplyAction="http://tempuri.org/IiPaperWebService/EnableAutoStationerySelectionResponse")]
        void EnableAutoStationerySelection(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsStartDocumentDetectionEnabled", ReplyAction="http://tempuri.org/IiPaperWebService/IsStartDocumentDetectionEnabledResponse")]
        bool IsStartDocumentDetectionEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableStartDocumentDetection", ReplyAction="http://tempuri.org/IiPaperWebService/EnableStartDocumentDetectionResponse")]
        void EnableStartDocumentDetection(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetSelectedStationeryPath", ReplyAction="http://tempuri.org/IiPaperWebService/GetSelectedStationeryPathResponse")]
        string GetSelectedStationeryPath();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryPath", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryPathResponse")]
        string GetStationeryPath(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/LoadActionsFromXML", ReplyAction="http://tempuri.org/IiPaperWebService/LoadActionsFromXMLResponse")]
        bool LoadActionsFromXML(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionProfiles", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionProfilesResponse")]
        string[] GetActionProfiles();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetCurrentActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/GetCurrentActionProfileResponse")]
        string GetCurrentActionProfile();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetCurrentActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/SetCurrentActionProfileResponse")]
        void SetCurrentActionProfile(string actionProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/ConfigureStationeryPlugin", ReplyAction="http://tempuri.org/IiPaperWebService/ConfigureStationeryPluginResponse")]
        void ConfigureStationeryPlugin();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryRepeatLastPages", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryRepeatLastPagesResponse")]
        int GetStationeryRepeatLastPages(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryRepeatLastPages", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryRepeatLastPagesResponse")]
        void SetStationeryRepeatLastPages(string name, int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryIsOverlay", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryIsOverlayResponse")]
        bool GetStationeryIsOverlay(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryIsOverlay", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryIsOverlayResponse")]
        void SetStationeryIsOverlay(string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryDoNotApplyDiffOrientation", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryDoNotApplyDiffOrientationResponse")]
        bool GetStationeryDoNotApplyDiffOrientation(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryDoNotApplyDiffOrientation", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryDoNotApplyDiffOrientationResponse")]
        void SetStationeryDoNotApplyDiffOrientation(string name, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationerySkipPageRange", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationerySkipPageRangeResponse")]
        string GetStationerySkipPageRange(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationerySkipPageRange", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationerySkipPageRangeResponse")]
        void SetStationerySkipPageRange(string name, string range);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetStationeryActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/GetStationeryActionProfileResponse")]
        string GetStationeryActionProfile(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetStationeryActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/SetStationeryActionProfileResponse")]
        bool SetStationeryActionProfile(string stationeryName, string actionProfileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyNames", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyNamesResponse")]
        string[] GetActionPropertyNames(string actionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/AddActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/AddActionProfileResponse")]
        bool AddActionProfile(string name, string xmlContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/RemoveActionProfile", ReplyAction="http://tempuri.org/IiPaperWebService/RemoveActionProfileResponse")]
        bool RemoveActionProfile(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/LoadActionProfileFromXml", ReplyAction="http://tempuri.org/IiPaperWebService/LoadActionProfileFromXmlResponse")]
        bool LoadActionProfileFromXml(string name, string xmlContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SaveActionProfileToXml", ReplyAction="http://tempuri.org/IiPaperWebService/SaveActionProfileToXmlResponse")]
        string SaveActionProfileToXml(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionsCount", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionsCountResponse")]
        int GetActionsCount();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionDisplayNameByIndex", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionDisplayNameByIndexResponse")]
        string GetActionDisplayNameByIndex(int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionNameByIndex", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionNameByIndexResponse")]
        string GetActionNameByIndex(int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/EnableActionByIndex", ReplyAction="http://tempuri.org/IiPaperWebService/EnableActionByIndexResponse")]
        bool EnableActionByIndex(int index, bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/IsActionEnabledByIndex", ReplyAction="http://tempuri.org/IiPaperWebService/IsActionEnabledByIndexResponse")]
        bool IsActionEnabledByIndex(int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyNamesByIndex", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyNamesByIndexResponse")]
        string[] GetActionPropertyNamesByIndex(int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/GetActionPropertyValueByIndex", ReplyAction="http://tempuri.org/IiPaperWebService/GetActionPropertyValueByIndexResponse")]
        string GetActionPropertyValueByIndex(int index, string propertyName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IiPaperWebService/SetActionPropertyValueByIndex", ReplyAction="http://tempuri.org/IiPaperWebService/SetActionPropertyValueByIndexResponse")]
        bool SetActionPropertyValueByIndex(int index, string propertyName, string propertyValue);
    }
}
