/*
 * Attribute for a parameter that holds an integer in Numeral, set through the constructor or as a
 * named property; with the parameterless constructor and no named value, Numeral stays 0.
 */
using System;

namespace ApiGenerator.Contracts.GenerationAttributes.Parameter
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class Position : Attribute
    {

        private int _numeral;
        public int Numeral
        {
            get
            {
                return _numeral;
            }
            set
            {
                _numeral = value;
            }
        }

        public Position()
        {

        }

        public Position(int numeral)
        {

            Numeral = numeral;

        }
    }
}
