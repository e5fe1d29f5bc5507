using System;
using System.Diagnostics;
using System.Globalization;


namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Value type representing a torneTec product version.
  /// torneTec product versions consist of a normal version number with major and minor part, and an optional 
  /// special part specified by the special build enumeration and a special build version number.  
  /// </summary>
  public struct torneTecVersion
  {
    /// <summary>
    /// Defines the special build state of torneTec products. Special builds are Alpha, Beta or Release (no special build).
    /// </summary>
    public enum SpecialBuild
    {
      /// <summary>
      /// The product is normal; no special build.
      /// </summary>
      Release=0,
      /// <summary>
      /// Internal development version. Features are possibly unfinished or instable.  
      /// </summary>
      Alpha=1,
      /// <summary>
      /// The features of the version are finished but the quality should have no been proofed in all cases.
      /// </summary>
      Beta=2,
    }

    Version ver;
    SpecialBuild build;
    const char Alpha = 'a';
    const char Beta = 'b';
    int specialNo;


    /// <summary>
    /// Initializes a new instance of the torneTecVersion class using the specified major and minor version numbers, 
    /// special build state and special build version.
    /// </summary>
    /// <param name="version">Major and minor version number of the product.</param>
    /// <param name="build">Indicates the special build state of the product.</param>
    /// <param name="specialBuildVersion">Special build version. Only relevant if special build state is Beta or Alpha.</param>
    public torneTecVersion(Version version, SpecialBuild build, int specialBuildVersion)
    {
      ver = version;
      this.build = build;
      specialNo = specialBuildVersion;
    }

    /// <summary>
    /// Initializes a new instance of the torneTecVersion class using the specified major and minor version numbers.
    /// </summary>
    /// <param name="version">Major and minor version number of the product.</param>
    public torneTecVersion(Version version)
    {
      ver = version;
      build = SpecialBuild.Release;
      specialNo = 0;      
    }

    /// <summary>
    /// Initializes a new instance of the torneTecVersion class using the specified integer value.
    /// </summary>
    /// <param name="val">A 32 bit integer that holds the version information.</param>
    public torneTecVersion(Int32 val)
    {
      // Packed layout: bits 0-7 build, 8-15 minor, 16-23 major, 24-25 special build, 26-31 special
      // build number. With build 0 the Version has only two parts, so it compares equal to a
      // two-part parsed version.
      if ((val & 0xFF) == 0)
        ver = new Version((val & 0xFF0000)>>16, (val & 0xFF00)>>8);
      else
        ver = new Version((val & 0xFF0000)>>16, (val & 0xFF00)>>8, (val & 0xFF));
      // The unsigned mask promotes val to long, so a negative val still yields a value from 0 to
      // 63 for the top six bits.
      specialNo = (int)((val & 0xFC000000) >> 26);
      build = (SpecialBuild)((val & 0x3000000)>>24);
    }


    /// <summary>
    /// Initializes a new instance of the torneTecVersion class. 
    /// </summary>
    /// <param name="version">Version Object</param>
    /// <exception cref="FormatException">Version format was wrong. There was a special build specified without a special build version</exception>
    public torneTecVersion(string version)
    {
      specialNo = 0;
      build = SpecialBuild.Release;
      // The first 'a' or 'b' splits the string, for example "2.3b4" into Version "2.3", Beta and
      // special number 4.
      int specialBuildIndex = version.IndexOfAny(new Char[] { Alpha, Beta });
      if (specialBuildIndex < 0)
      {
        // The plain part must be a valid System.Version string, otherwise Version throws.
        ver = new Version(version);
        return;
      }
      ver = new Version(version.Substring(0, specialBuildIndex));
      string specialPart = version.Substring(specialBuildIndex);
      // A lone trailing letter such as "2.3a" has no special number and is rejected.
      if (specialPart.Length < 2)
      {
        throw new FormatException("Version format was wrong. There was a special build specified without a special build version");
      }
      // Only 'a' or 'b' can be found at this index, so one of the two cases always matches.
      switch (specialPart[0])
      {
        case Alpha:
          build = SpecialBuild.Alpha;
          break;
        case Beta:
          build = SpecialBuild.Beta;
          break;
      }
      // Throws FormatException or OverflowException if the rest is not an integer, for example
      // "2.3a1x".
      specialNo = Convert.ToInt32(specialPart.Substring(1));

    }

    /// <summary>
    /// Converts the version number to its equivalent String representation
    /// </summary>
    /// <returns>String representation of the version number</returns>
    public override string ToString()
    {
      // Release builds get no suffix, so ToString gives back the same text the string constructor
      // accepts.
      string result = ver.ToString();
      switch (build)
      {
        case SpecialBuild.Alpha:
          result += Alpha + specialNo.ToString(CultureInfo.InvariantCulture);
          break;
        case SpecialBuild.Beta:
          result += Beta + specialNo.ToString(CultureInfo.InvariantCulture);
          break;
      }
      return result;
    }

    /// <summary>
    /// Tests if two version instances contain the same version
    /// </summary>
    /// <param name="ver1">First torneTecVersion instance for compare</param>
    /// <param name="ver2">Second torneTecVersion instance for compare</param>
    /// <returns>True, if the instances have the same version</returns>
    public static bool operator == (torneTecVersion ver1, torneTecVersion ver2)
    {
      if (ver2.ver != ver1.ver) return false;
      // The switch is read from the application configuration on every comparison. When it is
      // enabled, build and special number are ignored and only the Version parts count.
      bool cmpAlpha = new BooleanSwitch("DoNotCompareAlphaVersion","").Enabled;
      if (!cmpAlpha)
      {
        if (ver1.build != ver2.build) return false;
        if (ver1.specialNo != ver2.specialNo) return false;
      }
      return true;
    }

    /// <summary>
    /// Tests if to version instances are not equal
    /// </summary>
    /// <param name="ver1">First torneTecVersion instance for compare</param>
    /// <param name="ver2">Second torneTecVersion instance for compare</param>
    /// <returns>True, if the instances are not equal</returns>
    public static bool operator != (torneTecVersion ver1, torneTecVersion ver2)
    {
      return !(ver1 == ver2);
    }

    /// <summary>
    /// Tests if a torneTecVersion is strict larger then another.
    /// </summary>
    /// <param name="ver1">First torneTecVersion instance for compare</param>
    /// <param name="ver2">Second torneTecVersion instance for compare</param>
    /// <returns>True, if ver1 is larger then ver2</returns>
    public static bool operator > (torneTecVersion ver1, torneTecVersion ver2)
    {
      // Defined through < and ==, so > stays consistent with the same switch setting.
      return !(ver1 < ver2) && (ver1 != ver2);
    }

    /// <summary>
    /// Tests if a torneTecVersion is larger then or equal to another.
    /// </summary>
    /// <param name="ver1">First torneTecVersion instance for compare</param>
    /// <param name="ver2">Second torneTecVersion instance for compare</param>
    /// <returns>True, if ver1 is larger then or equal ver2</returns>    
    public static bool operator >= (torneTecVersion ver1, torneTecVersion ver2)
    {
      return (ver1 > ver2) || (ver1 == ver2);
    } 

    /// <summary>
    /// Tests if a torneTecVersion is smaller then or equal to another.
    /// </summary>
    /// <param name="ver1">First torneTecVersion instance for compare</param>
    /// <param name="ver2">Second torneTecVersion instance for compare</param>
    /// <returns>True, if ver1 is smaller then or equal ver2</returns>
    public static bool operator <= (torneTecVersion ver1, torneTecVersion ver2)
    {
      return (ver1 < ver2) || (ver1 == ver2);
    }

    /// <summary>
    /// Tests if a torneTecVersion is strict smaller then another.
    /// </summary>
    /// <param name="ver1">First torneTecVersion instance for compare</param>
    /// <param name="ver2">Second torneTecVersion instance for compare</param>
    /// <returns>True, if ver1 is smaller then ver2</returns>
    public static bool operator < (torneTecVersion ver1, torneTecVersion ver2)
    {
      if (ver1.ver<ver2.ver)
        return true;
      if (ver1.ver == ver2.ver)
      {
        bool cmpAlpha = new BooleanSwitch("DoNotCompareAlphaVersion", "").Enabled;
        // With the switch enabled, equal Version parts are never "less", which keeps < consistent
        // with ==.
        if (cmpAlpha)
          return false;
        if (ver1.build == ver2.build)
          return (ver1.specialNo < ver2.specialNo);
        else
        {
          // Ordering within one Version: Alpha < Beta < Release. Release ranks highest even though
          // its enum value is 0.
          if (ver1.build == SpecialBuild.Release)
            return false;
          if (ver2.build == SpecialBuild.Release)
            return true;
          return ver1.build < ver2.build;
        }
      }
      return false;
    }

    /// <summary>
    /// Tests if the torneTecVersionInstance is equal to the specified object.
    /// </summary>
    /// <param name="obj">The object to compare to.</param>
    /// <returns>True, if the objects are equal</returns>
    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;
      if (!(obj is torneTecVersion))
        return false;
      return (this == (torneTecVersion)obj);
    }

    /// <summary>
    /// Calculates the hash code.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
      // Uses the default struct hash, which includes the special fields and can disagree with ==
      // when the switch is enabled.
      return base.GetHashCode();
    }
  }
}
