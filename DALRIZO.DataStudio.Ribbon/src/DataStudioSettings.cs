/*
 * Keeps the application's export, graph, folder and debug preferences in memory and mirrors each
 * one into a named Setting record from the repository. The constructor reads every setting once
 * through the Get... helpers. Each helper stores the matched or newly created Setting in a field
 * before returning its parsed value. The public setters write new values into that Setting. While
 * m_Initializing is true the setters only update memory; afterwards each change is passed at once
 * to UpsetSetting, one record per call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Application.Model;
using DALRIZO.DataStudio.Infrastructure;
using Setting = DALRIZO.DataStudio.Data.Application.Model.Setting;

namespace DALRIZO.DataStudio.Ribbon
{
    public class DataStudioSettings :
        IDataStudioSettings
    {
        private readonly AvailableFeatures m_ApplicationFeatures;
        private readonly IApplicationRepository m_ApplicationRepository;
        private readonly IEnumerable<Setting> m_Settings;

        /// <summary>
        /// True only inside the constructor, so that assigning properties from stored values does
        /// not write those same values back through UpsetSetting.
        /// </summary>
        private bool m_Initializing;

        private FilteredGraphMode m_FilterdValuesGraphMode;
        private string m_LastExportFolder;
        private string m_LastImportFolder;
        private string m_StatusOkData;
        private string m_EmptyTimeOffsetData;
        private string m_Delimiter;


        /// <summary>
        /// These Setting records back each property. A record is kept even when it was not found in
        /// the repository, so a later change can be upserted under the right name.
        /// </summary>
        private Setting m_CultureSetting;
        private Setting m_DelimiterSetting;
        private Setting m_EmptyTimeOffsetDataSetting;
        private Setting m_StatusOkDataSetting;
        private Setting m_FilteredValuesGraphModeSetting;
        private Setting m_DebugModeSetting;
        private CultureInfo m_Culture;
        private bool m_DebugMode;
        private bool m_ColorTagBackground;
        private Setting m_ColorTagBackgroundSetting;
        private Setting m_LastExportFolderSetting;
        private Setting m_LastImportFolderSetting;

        public DataStudioSettings(AvailableFeatures applicationFeatures, IApplicationRepository applicationRepository)
        {
            m_Initializing = true;
            m_ApplicationFeatures = applicationFeatures;
            m_ApplicationRepository = applicationRepository;
            // The settings sequence is taken once, and every later lookup by the Get... helpers
            // searches this same sequence.
            m_Settings = applicationRepository.Settings;
            ReadSettings();
            m_Initializing = false;
        }

        private void ReadSettings()
        {
            // Export values go straight into their fields and skip the property setters; the other
            // values go through the setters. In both cases the Get... call on the right runs
            // first, so its Setting field is assigned before any setter writes to it.
            ReadExportSettings();
            FilterdValuesGraphMode = GetFiltedValueGraphModeSetting();
            ColorTagBackground = GetColorTagBackgroundSetting();
            LastExportFolder = GetLastExportFolderSetting();
            LastImportFolder = GetLastImportFolderSetting();
            // DebugMode's setter also pushes the value to m_ApplicationFeatures, so the features
            // object receives the stored debug flag during construction as well.
            DebugMode = GetDebugModeSetting();   
        }

        private string GetLastImportFolderSetting()
        {
            m_LastImportFolderSetting = GetSetting(m_Settings, "last_import_folder");
            return m_LastImportFolderSetting.Value;
        }

        private string GetLastExportFolderSetting()
        {
            m_LastExportFolderSetting = GetSetting(m_Settings, "last_export_folder");
            return m_LastExportFolderSetting.Value;
        }

        private bool GetColorTagBackgroundSetting()
        {
            m_ColorTagBackgroundSetting = GetSetting(m_Settings, "color_tag_background", bool.FalseString);
            // Booleans are stored as bool.ToString() text. The comparison with bool.TrueString is
            // exact, so any other text, such as lowercase "true", reads as false.
            return m_ColorTagBackgroundSetting.Value == bool.TrueString;
        }

        private FilteredGraphMode GetFiltedValueGraphModeSetting()
        {
            // A missing entry defaults to the enum's default member written as text.
            m_FilteredValuesGraphModeSetting = GetSetting(m_Settings, "filted_value_graph_mode", default(FilteredGraphMode).ToString());
            return m_FilteredValuesGraphModeSetting.Value.FromString<FilteredGraphMode>();
        }

        private void ReadExportSettings()
        {
            m_Culture = GetCultureSetting();
            m_Delimiter = GetDelimiterSetting();
            m_EmptyTimeOffsetData = GetEmptyTimeOffsetSetting();
            m_StatusOkData = GetStatusOkDataSetting();
        }

        private bool GetDebugModeSetting()
        {
             m_DebugModeSetting = GetSetting(m_Settings, "debug_mode_active", bool.FalseString);
            return m_DebugModeSetting.Value == bool.TrueString;
        }

        public bool DebugMode
        {
            get { return m_DebugMode; }
            set
            {
                m_DebugMode = value;
                m_ApplicationFeatures.DebugMode = value;
                m_DebugModeSetting.Value = m_DebugMode.ToString();
                if(!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_DebugModeSetting);
                }
            }
        }

        private string GetStatusOkDataSetting()
        {
            m_StatusOkDataSetting = GetSetting(m_Settings, "status_ok_data");
            return m_StatusOkDataSetting.Value;
        }

        private string GetEmptyTimeOffsetSetting()
        {
            m_EmptyTimeOffsetDataSetting = GetSetting(m_Settings, "empty_timeoffset_data");
            return m_EmptyTimeOffsetDataSetting.Value;
        }

        public CultureInfo ExportCulture
        {
            get { return m_Culture; }
            set
            {
                m_Culture = value;
                // The culture is stored by its Name, which GetCultureSetting later passes to
                // CultureInfo.GetCultureInfo. The value must not be null, because its Name is
                // read.
                m_CultureSetting.Value = m_Culture.Name;
                if(!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_CultureSetting);
                }
            }
        }

        public string ExportCsvDelimiter
        {
            get { return m_Delimiter; }
            set
            {
                m_Delimiter = value;
                m_DelimiterSetting.Value = m_Delimiter;
                if(!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_DelimiterSetting);
                }
            }
        }

        public string ExportEmptyTimeOffsetData
        {
            get { return m_EmptyTimeOffsetData; }
            set
            {
                m_EmptyTimeOffsetData = value;
                m_EmptyTimeOffsetDataSetting.Value = m_EmptyTimeOffsetData;
                if (!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_EmptyTimeOffsetDataSetting);
                }
            }
        }

        public string ExportStatusOkData
        {
            get { return m_StatusOkData; }
            set
            {
                m_StatusOkData = value;
                m_StatusOkDataSetting.Value = m_StatusOkData;
                if (!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_StatusOkDataSetting);
                }
            }
        }

        public bool ColorTagBackground
        {
            get { return m_ColorTagBackground; }
            set
            {
                m_ColorTagBackground = value;
                m_ColorTagBackgroundSetting.Value = m_ColorTagBackground.ToString();
                if (!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_ColorTagBackgroundSetting);
                }
            }
        }

        public string LastImportFolder
        {
            get { return m_LastImportFolder; }
            set
            {
                // Both a missing last_import_folder, which arrives here as an empty value, and any
                // null or empty assignment fall back to the desktop folder, so a first start
                // begins imports from the desktop.
                if(string.IsNullOrEmpty(value))
                {
                    value = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                m_LastImportFolder = value;
                m_LastImportFolderSetting.Value = value;
                if (!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_LastImportFolderSetting);
                }
            }
        }

        public string LastExportFolder
        {
            get { return m_LastExportFolder; }
            set
            {
                // Unlike LastImportFolder, an empty or null value is kept as it is here, so a
                // missing last_export_folder leaves this property empty.
                m_LastExportFolder = value;
                m_LastExportFolderSetting.Value = value;
                if (!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_LastExportFolderSetting);
                }
            }
        }

        public FilteredGraphMode FilterdValuesGraphMode
        {
            get { return m_FilterdValuesGraphMode; }
            set
            {
                m_FilterdValuesGraphMode = value;
                m_FilteredValuesGraphModeSetting.Value = m_FilterdValuesGraphMode.ToString();
                if (!m_Initializing)
                {
                    m_ApplicationRepository.UpsetSetting(m_FilteredValuesGraphModeSetting);
                }
            }
        }

        private CultureInfo GetCultureSetting()
        {
            m_CultureSetting = GetSetting(m_Settings, "export_culture", CultureInfo.InvariantCulture.Name);
            // CultureInfo.GetCultureInfo throws CultureNotFoundException when the stored name is
            // not a known culture, and that exception would escape the constructor.
            return CultureInfo.GetCultureInfo(m_CultureSetting.Value);
        }

        private string GetDelimiterSetting()
        {
            m_DelimiterSetting = GetSetting(m_Settings, "export_delimiter", ";");
            return m_DelimiterSetting.Value;
        }

        /// <summary>
        /// Returns the first Setting whose Name equals settingName, using an ordinal,
        /// case-sensitive comparison. When none matches, it returns a new Setting holding
        /// defaultValue that is not added to the sequence, so it reaches the repository only when a
        /// setter later runs outside initialization. Example: with no "export_delimiter" entry, the
        /// result has Value ";" and is upserted only when ExportCsvDelimiter is assigned.
        /// </summary>
        private static Setting GetSetting(IEnumerable<Setting> settings, string settingName, string defaultValue = "")
        {
            Setting result = settings.FirstOrDefault(s => s.Name.Equals(settingName));
            if (result == null)
            {
                result = new Setting() { Name = settingName, Value = defaultValue };
            }
            return result;
        }
    }
}
