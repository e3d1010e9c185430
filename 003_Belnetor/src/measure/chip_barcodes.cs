/*
 * Keeps barcode slots for four chips and decodes all of them in one call.
 */
using System;

namespace measure
{
    public class chip_barcodes
    {
        public chip_barcode[] bc_tab;
        int n_chips;

        public chip_barcodes()
        {
            n_chips = 4;
            bc_tab = new chip_barcode[n_chips];

            for(int i = 0; i < n_chips; i++)
                bc_tab[i] = new chip_barcode();
        }

        /// <summary>
        /// Trims each stored barcode in place before decoding it. The method returns ok whatever
        /// each decode gives, leaving every chip's outcome in that chip's fields.
        /// </summary>
        public chip_barcode.error decode_barcodes()
        {
            for (int i = 0; i < n_chips; i++)
            {
                chip_barcode CB = bc_tab[i];
                CB.barcode = CB.barcode.Trim();
                CB.decode(CB.barcode);
            }
            return chip_barcode.error.ok;
        }

        public int get_n_chips()
        {
            return n_chips;
        }
    }
}
