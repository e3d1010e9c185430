/*
 * Holds the results of one assay run: an assay_result names the run and lists result objects, each
 * a set of plain numeric fields with a label name and a validity flag. The run ID is a two-part
 * text of the form number-number, which the two helper methods convert to and from a pair of
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace measure
{
    public class assay_result
    {
        public string assay_run_id;
        public List<result> result_list;

        public assay_result() { }

        public assay_result(string runID)
        {
            assay_run_id = runID;
        }

        /// <summary>
        /// Splits the ID on '-' and parses the first two parts, ignoring any extra parts; "12-05"
        /// gives 12 and 5. Fewer than two parts or a non-number part returns false, with int2 at 0
        /// and int1 possibly already parsed.
        /// </summary>
        public bool assay_run_id_int(out uint int1, out uint int2)
        {
            int1 = 0;
            int2 = 0;
            string[] splitString = assay_run_id.Split(new char[] { '-' });
            if (splitString.Count() < 2)
                return false;
            if (!uint.TryParse(splitString[0], out int1))
                return false;
            if (!uint.TryParse(splitString[1], out int2))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Pads the second number to two digits, so 12 and 5 give "12-05", which assay_run_id_int
        /// reads back as 12 and 5.
        /// </summary>
        public string assay_run_id_string(uint int1, uint int2)
        {
            return int1.ToString() + "-" + int2.ToString("00");
        }
    }

    public class result
    {
        public int exf;
        public int emf;

        public int cycle;
        public int cir;
        public int label;
        public int chip;

        public double signal;
        public double light;
        public int flashes;
        public double effi;
        public double etime;
        public double block1;
        public double block2;
        public double block3;

        public double peltier;
        public double measure;
        public double sealer;
        public double conveyor;

        public string label_name;

        public bool valid_result;

        /// <summary>
        /// Shallow copy, but every field is a value type or a string, so the clone can be changed
        /// without touching the original.
        /// </summary>
        public result Clone()
        {
            return (result)this.MemberwiseClone();
        }
    }
}
