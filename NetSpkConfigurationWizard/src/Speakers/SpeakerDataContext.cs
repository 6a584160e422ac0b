/*
 * Provides binding objects for speakers. SpeakerDataContext copies the name, MAC and serial number
 * from an NSPK_SRVT_SPEAKERS entity when it is built and raises change notifications on edits,
 * without writing back to the entity. SpeakersDataContext holds the observable list and the
 * current selection.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;

using CommonUtils;
using Wrapper;

using NetSpk.ConfigurationWizard.Entities;
using NetSpk.ConfigurationWizard.Tables;
namespace NetSpk.ConfigurationWizard.Speakers
{
    public class SpeakerDataContext : ANotifyPropertyChanged
    {
        string m_name = string.Empty;
        string m_serialNumber = string.Empty;
        string m_mac = string.Empty;
        string m_blinkText = string.Empty;
        public SpeakerDataContext(NSPK_SRVT_SPEAKERS_Entity speakerEntity)
        {
            SpeakerEntity = speakerEntity;
            m_name = speakerEntity.Name;
            m_mac = speakerEntity.MAC;
            m_serialNumber = speakerEntity.SerialNumber;
            // The localized blink label is read once here and is not refreshed by any code in this
            // class.
            m_blinkText = National.GetText("SPEAKER_BLINK");
        }

        public string Name 
        { 
            get { return m_name;}
            set { m_name = value; OnPropertyChanged("Name"); }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; OnPropertyChanged("SerialNumber"); }
        }

        public string MAC
        {
            get { return m_mac; }
            set { m_mac = value; OnPropertyChanged("MAC"); }
        }

        public string BlinkText
        {
            get { return m_blinkText; }
            set { m_blinkText = value; OnPropertyChanged("BlinkText"); }
        }

        public NSPK_SRVT_SPEAKERS_Entity SpeakerEntity { get; private set; }

        public override string ToString()
        {
            // For example, the output is "Name = Hall, MAC = 00-11, Serial Number = 42".
            return String.Format("Name = {0}, MAC = {1}, Serial Number = {2}", m_name, m_mac, m_serialNumber);
        }
        
    }

    public class SpeakersDataContext : ANotifyPropertyChanged
    {
        public SpeakersDataContext()
        {
            this.Speakers = new ObservableCollection<SpeakerDataContext>();
        }

        public ObservableCollection<SpeakerDataContext> Speakers { get; set; }

        public SpeakerDataContext SelectedSpeaker { get; set; }

    }
}
