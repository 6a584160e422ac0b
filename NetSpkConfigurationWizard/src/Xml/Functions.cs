namespace NetSpk.ConfigurationWizard.Xml
{
    //////////////////////////////////////////////////////////////////////
    public class Functions
    {
        //Slouží k předání názvu funkce XmlExecutoru a následnému provedení funkce.

        //Pro ChangeAdminPassword
        public const string ChangeAdminPassword = "ChangeAdminPassword";

        //Pro InsertGenPlayListRootDir
        public const string InsertGenPlayListRootDir = "InsertGenPlayListRootDir";
        /// <summary>
        /// Variable name used with InsertGenPlayListRootDir to return the new directory row.
        /// </summary>
        public const string VariableNewDirectoryRow = "NewDirectoryRow";

        //Pro GetSpeakers
        public const string GetSpeakers = "GetSpeakers";
        /// <summary>
        /// Variable name used with GetSpeakers to return the speaker list.
        /// </summary>
        public const string VariableSpeakers = "speakers";

        //Pro InsertRadio
        public const string InsertRadio = "InsertRadio";

        //Pro GetRadios
        public const string GetRadios = "GetRadios";

        //Pro DeleteNetSpkRadiosArray
        public const string DeleteNetSpkRadiosArray = "DeleteNetSpkRadiosArray";

        //Pro SpkAddUser
        public const string SpkAddUser = "SpkAddUser";

        //Pro SpkDeleteUser
        public const string SpkDeleteUser = "SpkDeleteUser";

        //Pro ChangeUsername
        public const string ChangeUsername = "ChangeUsername";

        //Pro CheckSpeakerName
        public const string CheckSpeakerName = "CheckSpeakerName";

        //Pro PlayAplause
        public const string PlayAplause = "PlayAplause";

        //Pro StopAplause
        public const string StopAplause = "StopAplause";
    }
}
