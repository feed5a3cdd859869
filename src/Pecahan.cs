/*
 * Holds a pair of decimals, Pembilang over Penyebut, which GetProsentase fills with one month's
 * value and the total it belongs to.
 */
namespace Talteno.Valid49.BO
{
    public class Pecahan
    {
        private decimal _Pembilang;

        public decimal Pembilang
        {
            get { return _Pembilang; }
            set { _Pembilang = value; }
        }

        private decimal _Penyebut;

        public decimal Penyebut
        {
            get { return _Penyebut; }
            set { _Penyebut = value; }
        }

        public Pecahan(decimal pembilang, decimal penyebut)
        {
            Simplify(pembilang, penyebut);
        }

        /// <summary>
        /// Stores both values exactly as given; the constructor uses it to set both fields.
        /// </summary>
        public void Simplify(decimal pembilang, decimal penyebut)
        {
            this.Pembilang = pembilang;
            this.Penyebut = penyebut;
        }

    }
}
