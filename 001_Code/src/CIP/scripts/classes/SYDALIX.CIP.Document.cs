using System;

namespace SYDALIX.CIP
{
    public class InsertEmail : Email
    {
        //Variables member to Insert Email Bodies and Subject
        private string _table = "";
        private string _manufacturer = "";
        private string _manufacturerPN = "";

        //Constructor
        public InsertEmail(string user, string type, string originalPN, string table)
        {
            this.User = user;
            this.Type = "Insert";
            this.OriginalPN = originalPN;
            this.Table = table;
            Send(user, type);
        }

        public InsertEmail(string user, string type, string originalPN, string manufacturer, string manufacturerPN)
        {
            this.User = user;
            this.Type = "Insert";
            this.OriginalPN = originalPN;
            this.Manufacturer = manufacturer;
            this.ManufacturerPN = manufacturerPN;
            Send(user, type);
        }

        //properties
        public string Table
        {
            set { _table = value; }
            get { return _table; }
        }
        public string Manufacturer
        {
            set { _manufacturer = value; }
            get { return _manufacturer; }
        }
        public string ManufacturerPN
        {
            set { _manufacturerPN = value; }
            get { return _manufacturerPN; }
        }

        //Class Functions
        /// <summary>
        /// Send function send an email when a part is Inserted or a Manufacturer is added to an Existing Part
        /// </summary>
        /// <param name="user">User who made the change</param>
        /// <param name="type">Type example Insert</param>
        public void Send(string user, string type)
        {
            Date = DateTime.Now;
            User = user;

            if (type == "Insert")
            {
                Subject = "CIP Notification: " + OriginalPN + " Created";
                Body = "Part number " + OriginalPN + " has been inserted into the " + Table +
                    " table in the CIP database by " + User +
                    " at " + Date.ToShortTimeString() + " on " + Date.ToShortDateString() + ".";
                OkSend = true; //Insert part is always send to DB
            }
            else if (type == "ManuAdd")
            {
                Subject = "CIP Notification: Manufacturer Part Associated with " + OriginalPN;

                Body = "The Manufacturer part " + ManufacturerPN + " from " + Manufacturer +
                    " has been associated with part " + OriginalPN + " by " + User + " at " + Date.ToShortTimeString() +
                    " on " + Date.ToShortDateString() + ".";
                OkSend = true;
            }
            if (OkSend)
            {
                Global.dbAdapter.SendDBMail(Type, Subject, Body);
            }
        }

    }

}
