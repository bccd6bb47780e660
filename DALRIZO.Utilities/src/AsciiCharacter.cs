namespace DALRIZO.Utilities
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;

  /// <summary>
  /// Provide a collection of all printable and non-printable ASCII
  /// characters with their respective 7-bit ASCII values.
  /// </summary>
  [ImmutableObject(true)]
  public class AsciiCharacter
  {
    /// <summary>
    /// Null (NUL)
    /// </summary>
    public static readonly AsciiCharacter Nul = new AsciiCharacter(0, "NUL", "Null");

    /// <summary>
    /// Start of heading (SOH)
    /// </summary>
    public static readonly AsciiCharacter Soh = new AsciiCharacter(1, "SOH", "Start of heading");

    /// <summary>
    /// Start of text (STX)
    /// </summary>
    public static readonly AsciiCharacter Stx = new AsciiCharacter(2, "STX", "Start of text");

    /// <summary>
    /// End of text (ETX)
    /// </summary>
    public static readonly AsciiCharacter Etx = new AsciiCharacter(3, "ETX", "End of text");

    /// <summary>
    /// End of transmission (EOT)
    /// </summary>
    public static readonly AsciiCharacter Eot = new AsciiCharacter(4, "EOT", "End of transmission");

    /// <summary>
    /// Enquiry (ENQ)
    /// </summary>
    public static readonly AsciiCharacter Enq = new AsciiCharacter(5, "ENQ", "Enquiry");

    /// <summary>
    /// Acknowledge (ACK)
    /// </summary>
    public static readonly AsciiCharacter Ack = new AsciiCharacter(6, "ACK", "Acknowledge");

    /// <summary>
    /// Bell (BEL)
    /// </summary>
    public static readonly AsciiCharacter Bel = new AsciiCharacter(7, "BEL", "Bell");

    /// <summary>
    /// Backspace (BS)
    /// </summary>
    public static readonly AsciiCharacter Bs = new AsciiCharacter(8, "BS", "Backspace");

    /// <summary>
    /// Horizontal tab (TAB)
    /// </summary>
    public static readonly AsciiCharacter Tab = new AsciiCharacter(9, "TAB", "Horizontal tab");

    /// <summary>
    /// Line feed (LF)
    /// </summary>
    public static readonly AsciiCharacter Lf = new AsciiCharacter(10, "LF", "Line feed");

    /// <summary>
    /// Vertical tab (VT)
    /// </summary>
    public static readonly AsciiCharacter Vt = new AsciiCharacter(11, "VT", "Vertical tab");

    /// <summary>
    /// Form feed (FF)
    /// </summary>
    public static readonly AsciiCharacter Ff = new AsciiCharacter(12, "FF", "Form feed");

    /// <summary>
    /// Carriage return (CR)
    /// </summary>
    public static readonly AsciiCharacter Cr = new AsciiCharacter(13, "CR", "Carriage return");

    /// <summary>
    /// Shift out (SO)
    /// </summary>
    public static readonly AsciiCharacter So = new AsciiCharacter(14, "SO", "Shift out");

    /// <summary>
    /// Shift in (SI)
    /// </summary>
    public static readonly AsciiCharacter Si = new AsciiCharacter(15, "SI", "Shift in");

    /// <summary>
    /// Data link escape (DLE)
    /// </summary>
    public static readonly AsciiCharacter Dle = new AsciiCharacter(16, "DLE", "Data link escape");

    /// <summary>
    /// Device control 1 (DC1)
    /// </summary>
    public static readonly AsciiCharacter Dc1 = new AsciiCharacter(17, "DC1", "Device control 1");

    /// <summary>
    /// Device control 2 (DC2)
    /// </summary>
    public static readonly AsciiCharacter Dc2 = new AsciiCharacter(18, "DC2", "Device control 2");

    /// <summary>
    /// Device control 3 (DC3)
    /// </summary>
    public static readonly AsciiCharacter Dc3 = new AsciiCharacter(19, "DC3", "Device control 3");

    /// <summary>
    /// Device control 4 (DC4)
    /// </summary>
    public static readonly AsciiCharacter Dc4 = new AsciiCharacter(20, "DC4", "Device control 4");

    /// <summary>
    /// Negative acknowledge (NAK)
    /// </summary>
    public static readonly AsciiCharacter Nak = new AsciiCharacter(21, "NAK", "Negative acknowledge");

    /// <summary>
    /// Synchronous idle (SYN)
    /// </summary>
    public static readonly AsciiCharacter Syn = new AsciiCharacter(22, "SYN", "Synchronous idle");

    /// <summary>
    /// End of transmission block (ETB)
    /// </summary>
    public static readonly AsciiCharacter Etb = new AsciiCharacter(23, "ETB", "End of trans. block");

    /// <summary>
    /// Cancel (CAN)
    /// </summary>
    public static readonly AsciiCharacter Can = new AsciiCharacter(24, "CAN", "Cancel");

    /// <summary>
    /// End of medium (EM)
    /// </summary>
    public static readonly AsciiCharacter Em = new AsciiCharacter(25, "EM", "End of medium");

    /// <summary>
    /// Substitute (SUB)
    /// </summary>
    public static readonly AsciiCharacter Sub = new AsciiCharacter(26, "SUB", "Substitute");

    /// <summary>
    /// Escape (ESC)
    /// </summary>
    public static readonly AsciiCharacter Esc = new AsciiCharacter(27, "ESC", "Escape");

    /// <summary>
    /// File separator (FS)
    /// </summary>
    public static readonly AsciiCharacter Fs = new AsciiCharacter(28, "FS", "File separator");

    /// <summary>
    /// Group separator (GS)
    /// </summary>
    public static readonly AsciiCharacter Gs = new AsciiCharacter(29, "GS", "Group separator");

    /// <summary>
    /// Record separator (RS)
    /// </summary>
    public static readonly AsciiCharacter Rs = new AsciiCharacter(30, "RS", "Record separator");

    /// <summary>
    /// Unit separator (US)
    /// </summary>
    public static readonly AsciiCharacter Us = new AsciiCharacter(31, "US", "Unit separator");

    /// <summary>
    /// Space (SP)
    /// </summary>
    public static readonly AsciiCharacter Sp = new AsciiCharacter(32, "Space", "Space");

    /// <summary>
    /// Delete (DEL)
    /// </summary>
    public static readonly AsciiCharacter Del = new AsciiCharacter(127, "Delete", "Delete");

    /// <summary>
    /// Initializes a new instance of the 
    /// <see cref="AsciiCharacter"/> class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The private constructor forces creation of instances of this
    /// class to be internal.
    /// </para>
    /// </remarks>
    /// <param name="number">The 7-bit ASCII number.</param>
    /// <param name="character">The character.</param>
    /// <param name="description">The description of the character.</param>
    private AsciiCharacter(byte number, string character, 
      string description)
    {
      // The setters are private and only this constructor calls them, so an instance never changes
      // after creation, matching the ImmutableObject attribute.
      this.Number = number;
      this.Character = character;
      this.Description = description;
    }

    /// <summary>
    /// Gets the 7-bit ASCII number of the character.
    /// </summary>
    /// <value>The 7-bit ASCII number of the character.</value>
    public byte Number { get; private set; }

    /// <summary>
    /// Gets the character.
    /// </summary>
    /// <value>The character.</value>
    public string Character { get; private set; }

    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <value>The description.</value>
    public string Description { get; private set; }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> representing the value 
    /// and description of the character.
    /// </summary>
    /// <value>
    /// Returns a <see cref="T:System.String"/> representing the value 
    /// and description of the character.
    /// </value>
    public string NumberAndDescription
    {
      get
      {
        // Invariant culture keeps the digits independent of the current thread's culture. For
        // example, Tab gives "9 (Horizontal tab)" and 'A' gives "65 (A)".
        string nd = this.Number.ToString(
          CultureInfo.InvariantCulture);

        // Extended entries have a null description, so for them only the number is returned, for
        // example "200".
        if (!string.IsNullOrEmpty(this.Description))
        {
          nd = nd + " (" + this.Description + ')';
        }

        return nd;
      }
    }

    /// <summary>
    /// Returns the character as a <see cref="T:System.String"/>.
    /// </summary>
    /// <returns>The character.</returns>
    public override string ToString()
    {
      // Only 33 to 126 are visible glyphs, and those are returned alone. Control codes, space and
      // delete get their description added, so Lf gives "LF (Line feed)" and Sp gives "Space
      // (Space)".
      if (this.Number >= 33 && this.Number <= 126)
      {
        return this.Character;
      }
      else
      {
        return this.Character + " (" + this.Description + ')';
      }
    }

    /// <summary>
    /// Gets the ASCII table as defined in the
    /// X3.4-1986 (ISO 646 character set) standard. 
    /// </summary>
    /// <returns>
    /// A list of <see cref="AsciiCharacter"/>s.
    /// </returns>
    public static IList<AsciiCharacter> GetAsciiTable()
    {
      // Each slot index must equal its entry's Number. The sequence below fills 0 to 32 in order,
      // the loop fills 33 to 126 and the last assignment fills 127.
      AsciiCharacter[] table = new AsciiCharacter[128];

      int t = 0;
      table[t++] = Nul;
      table[t++] = Soh;
      table[t++] = Stx;
      table[t++] = Etx;
      table[t++] = Eot;
      table[t++] = Enq;
      table[t++] = Ack;
      table[t++] = Bel;
      table[t++] = Bs;
      table[t++] = Tab;

      table[t++] = Lf;
      table[t++] = Vt;
      table[t++] = Ff;
      table[t++] = Cr;
      table[t++] = So;
      table[t++] = Si;
      table[t++] = Dle;
      table[t++] = Dc1;
      table[t++] = Dc2;
      table[t++] = Dc3;

      table[t++] = Dc4;
      table[t++] = Nak;
      table[t++] = Syn;
      table[t++] = Etb;
      table[t++] = Can;
      table[t++] = Em;
      table[t++] = Sub;
      table[t++] = Esc;
      table[t++] = Fs;
      table[t++] = Gs;

      table[t++] = Rs;
      table[t++] = Us;
      // t is 32 here and is not incremented, because the loop below fills slots by absolute index
      // rather than through t. Adding or removing an assignment above would shift every later
      // control code out of its slot.
      table[t] = Sp;

      for (byte i = 33; i < 127; i++)
      {
        // Printable characters get fresh instances on every call, so unlike the named static
        // fields they are not the same objects from one call to the next. Both Character and
        // Description hold the glyph itself.
        table[i] = new AsciiCharacter(i, ((char)i).ToString(), 
          ((char)i).ToString());
      }

      table[127] = Del;

      // Copying into a List makes the result growable. GetExtendedAsciiTable calls Add on it,
      // which would throw NotSupportedException on a bare array.
      return new List<AsciiCharacter>(table);
    }

    /// <summary>
    /// Gets the extended ASCII table as defined in the
    /// ISO 8859-1 character set.
    /// </summary>
    /// <returns>
    /// A list of <see cref="AsciiCharacter"/>s.
    /// </returns>
    public static IList<AsciiCharacter> GetExtendedAsciiTable()
    {
      IList<AsciiCharacter> table = GetAsciiTable();

      // i is a byte, so the bound must stay below 256. A bound of 256 could never be reached, and
      // the loop would wrap to 0 and never end.
      for (byte i = 128; i < 255; i++)
      {
        // These entries have no name or description, so NumberAndDescription shows only their
        // number.
        table.Add(new AsciiCharacter(i, null, null));
      }

      table.Add(new AsciiCharacter(255, null, null));

      return table;
    }
  }
}
