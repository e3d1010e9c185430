using System;
using System.Linq;
namespace measure.conclusions.Text {
    /// <summary>
    /// Base class for fixed length structured conclusions.
    /// Derived classes must:
    /// 1) Be constructed by supplying the constructors with a valid legalChars and legalLength,
    /// 2) Assure that the value of s is set (usually by the constructor of the derived class)
    /// 3) Check validity of strings if changeable, usually by calling CheckString after changing s.
    /// </summary>
    public class ConclusionString {
        public readonly char[] legalChars;
        public readonly int legalLength;
        protected string s;
        protected ConclusionString( char[] legalChars, int legalLength ) {
            this.legalLength = legalLength;
            this.legalChars = legalChars;
            // With a positive legalLength, CheckString fails until the derived class sets s.
            s = "";
        }
        /// <summary>
        /// Throws an ArgumentException if the string does not conform to rules
        /// </summary>
        protected virtual void CheckString() {
            // A legalLength of zero or less turns off the length rule.
            if ( this.legalLength > 0 && s.Length != legalLength ) {
                throw new ArgumentException( GetType().Name + ": Illegal char set length: " + s.Length.ToString() + ". Legal length is: " + legalLength.ToString() );
            }
            // Union keeps distinct chars, so the count grows past legalChars.Length only when s
            // holds a char outside the set. For example, legal "ACGT" and s "AAX" give a union of
            // 5, not 4, and the check throws. An empty s always passes this check.
            if ( legalChars.Union( s.ToCharArray() ).Count() != legalChars.Length ) {
                throw new ArgumentException( GetType().Name + ": Illegal chars in: " + s + ". Legal chars are: " + new string( legalChars ) );
            }
        }
        public char this[int index] {
            get { return s[index]; }
        }
        public override string ToString() {
            return s;
        }
        public override bool Equals( object obj ) {
            // Comparing exact runtime types keeps different derived kinds with the same text
            // unequal.
            if ( obj == null || GetType() != obj.GetType() ) {
                return false;
            }
            return this.ToString() == obj.ToString();
        }
        public override int GetHashCode() {
            // Hashing the text keeps this consistent with Equals.
            return s.GetHashCode();
        }
    }
}
