/*
 * Keeps a table of timestamps keyed by ID and saves it to a file. Load reads the table and
 * remembers the path. Every assignment through the indexer, including the default stored on a
 * first read, rewrites that file through Update.
 */
namespace drabevan.EventReport.Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using drabevan.Framework.Model;
    using System;

    public class ReportDate : Serializable<ReportDate>
    {
        private Dictionary<int, DateTime> timeval_ = new Dictionary<int, DateTime>();
        private string filepath_;

        [XmlArray("TimeStamps"), XmlArrayItem("TimeStamp")]
        public System.Collections.DictionaryEntry[] Entries {
            get {
                List<System.Collections.DictionaryEntry> wEntryList = new List<System.Collections.DictionaryEntry>();
                foreach (KeyValuePair<int, DateTime> entry in this.timeval_) {
                    wEntryList.Add( new System.Collections.DictionaryEntry( entry.Key, entry.Value ) );
                }

                return wEntryList.ToArray();
            }
            set {
                this.timeval_.Clear();
                foreach( System.Collections.DictionaryEntry entry in value ) {
                    // The setter clears the table first, so loading replaces it; a repeated key in
                    // the array throws ArgumentException.
                    this.timeval_.Add( (int)entry.Key, (DateTime)entry.Value );
                }
            }
        }

        public static ReportDate Load( string filepath )
        {
            ReportDate rc = (new ReportDate()).Deserialize(filepath);
            rc.filepath_ = filepath;
            return rc;
        }

        public void Update()
        {
            this.Serialize( this.filepath_ );
        }

        public DateTime this[int id] {
        get {
                DateTime rc;
                if( !this.timeval_.TryGetValue( id, out rc ) ) {
                    rc = DateTime.Now;
                    // An unknown ID is recorded as the current time and saved, so a later read
                    // returns that same time.
                    this[id] = rc;
                }

                return rc;
            }
            set {
                this.timeval_[id] = value;
                this.Update();
            }
        }
    }
}
