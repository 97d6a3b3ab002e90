/*
 * Mutable value struct grouping a serial number, an ID and a card type.
 */
using System.Collections.Concurrent;


namespace WebEms
{
    public struct SerialRec
    {
        public uint SerialNo;
        public uint Id;

        /// <summary>
        /// A byte, so only values 0 through 255 fit.
        /// </summary>
        public byte CardType;
    }
}
