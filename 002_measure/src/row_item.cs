/*
 * Holds one report row as two parallel arrays of 15 slots, one for values and one for comments.
 * Slots that were never set return null, and any index outside 0 to 14 throws
 * IndexOutOfRangeException.
 */
using System;

namespace measure 
{
    public class row_item
    {
        object[] value;
        object[] comment;
        const int most_items = 15;

        public row_item()
        {
            value = new object[most_items];
            comment = new object[most_items];
        }

        public void set_value(Object o, int index)
        {
            value[index] = o;
        }

        public Object get_value(int index)
        {
            return value[index];
        }

        public void set_comment(Object o, int index)
        {
            comment[index] = o;
        }

        public Object get_comment(int index)
        {
            return comment[index];
        }
    }
}
