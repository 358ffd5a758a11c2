/*
 * Wraps a CSVFile.CSVSettings so that a PropertyGrid can edit a chosen subset of its options, each
 * labelled by a Description attribute. Every setter writes straight through to the wrapped
 * settings and then refreshes the grid, so the displayed values stay current. LineSeparator
 * converts between the raw separator string and the small LineEndings enum the grid can offer as a
 * drop-down. CSVSettings() hands back the same wrapped object, so whatever the user changed in the
 * grid is already applied to it.
 */
using System.ComponentModel;

namespace ZendeNo
{
    internal class SimpleCSVSettings
    {
        /// <summary>
        /// The one settings object that every property reads and writes; it is never replaced after
        /// construction.
        /// </summary>
        readonly CSVFile.CSVSettings cs;
        /// <summary>
        /// Refreshed after each write so that the grid shows the new value.
        /// </summary>
        readonly System.Windows.Forms.PropertyGrid pg;

        public SimpleCSVSettings(CSVFile.CSVSettings cs, System.Windows.Forms.PropertyGrid pg)
        {
            this.cs = cs;
            this.pg = pg;
        }

        [Description("Allow the first line to specify the fiels separator using 'sep='.")]
        public bool AllowSepLine
        {
            get { return cs.AllowSepLine; }
            set { cs.AllowSepLine = value; pg.Refresh(); }
        }

        [Description("The character used to separate fields from one another.")]
        public char FieldDelimiter
        {
            get { return cs.FieldDelimiter; }
            set { cs.FieldDelimiter = value; pg.Refresh(); }
        }

        [Description("Flag to indicate a header row with column names is present.")]
        public bool HeaderRowIncluded
        {
            get { return cs.HeaderRowIncluded; }
            set { cs.HeaderRowIncluded = value; pg.Refresh(); }
        }

        [Description("Characters used for signaling a new record. Typically either cr, lf or crlf.")]
        public LineEndings LineSeparator
        {
            get
            {
                // "\r\n" shows as crlf; any unrecognised string, such as ";", is shown as lf, but
                // the stored value stays unchanged until the user sets it.
                switch (cs.LineSeparator)
                {
                    case "\r":
                        return LineEndings.cr;
                    case "\n":
                        return LineEndings.lf;
                    case "\r\n":
                        return LineEndings.crlf;
                    default:
                        return LineEndings.lf;
                }
            }
            set
            {
                switch (value)
                {
                    case LineEndings.cr:
                        cs.LineSeparator = "\r";
                        break;
                    case LineEndings.lf:
                        cs.LineSeparator = "\n";
                        break;
                    case LineEndings.crlf:
                        cs.LineSeparator = "\r\n";
                        break;
                    // Reached only by an enum value outside the three names, such as
                    // (LineEndings)7, which falls back to "\n".
                    default:
                        cs.LineSeparator = "\n";
                        break;
                } 
                pg.Refresh();
            }
        }

        [Description("Type of quotes used to enquote fields containing quotes or field separator characters.")]
        public char TextQualifier
        {
            get { return cs.TextQualifier; }
            set { cs.TextQualifier = value; pg.Refresh(); }
        }
        
        /// <summary>
        /// Returns the wrapped instance itself, not a copy built from the grid values.
        /// </summary>
        public CSVFile.CSVSettings CSVSettings()
        {
            return cs; 
        }

        internal enum LineEndings { cr, lf, crlf }
    }

}
