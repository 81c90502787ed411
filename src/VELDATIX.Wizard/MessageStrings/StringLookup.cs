/*
 * Maps integer ids to the product's fixed strings: an XML key, two Base64 strings, short names, a
 * registry key path, registry value names and trial and licence messages for the user. Several ids
 * share one string by stacking case labels over a single return, and any id that is not listed
 * yields null, so callers must check the result for null.
 */
namespace MessageStrings
{
    /// <summary>
    /// The product's string table
    /// </summary>
    internal static class StringLookup
    {
        /// <summary>
        /// Gets a string of the table
        /// </summary>
        /// <param name="id">Id of the string</param>
        /// <returns>The string, or null for an unknown id</returns>
        internal static string GetString(int id)
        {
            // The ids are sparse, so only the listed values give text; for example,
            // GetString(2560) and GetString(2648) both return the same key path, while
            // GetString(2561) falls to the default case and returns null.
            switch (id)
            {
                case 0:
                    // One string constant holding a key in the RSAKeyValue XML layout.
                    return "<RSAKeyValue><Modulus>7OZmzmFMZw8OUKtjBaSq7zJ+n2zL6vXdDwbhsTqya0+Mu0zG1pbXG26SCdvgXifH8VZFYHRRSt6Kr2VeNJPZ5/+r34LH1KDQ1L3AKjAxqZl9WVlyck0QHukOaIqn+1W60QHFFHYQyks4VoXWLQJaztv+vMFB2szjfMQv1I/xD4s=</Modulus><Exponent>AQAB</Exponent><P>+Py4YzAgNv/7Do30sdXu6l0ldCe85wN8NKI+2zsJsAOwITgr6Pp8t0b09cW2ht0oGSTXQHsMBJLf9GJ0JUvg/Q==</P><Q>85KHXFRM/eGOxCsD5/CBPjJz+eQM4QRV5hN5IYfQXMwj46UQ4eMNVoMEvB+9PasBMc/WSrMMF3iiIpGfx5O9Jw==</Q><DP>3qipf9H2zRiHe9GIpEvrNtyLdN9gd7pPJYZ97XFTTXtO07Y21kbCpuemge8INnypsiqW78vZyHFMI3Cz6vJ7RQ==</DP><DQ>m5BtdZG97rSd2zph70QTN6c/nU2C0EBVoHG1fq3gbTRQg7dMNgku3p8lagWXdwh95dOJWQJL6b25R/zcILqCJw==</DQ><InverseQ>bvFToZMZzH7CapoZ5FnWNSpcivzQgP3ebdzuA/Us7ryMfWjVwzESUOGSr0Vy7V0X96G+EBj8kp1CpANy2hW19w==</InverseQ><D>CCA/FoUv4bkafJnkY6UqV9objcxlkkGsu3847qNcy2GHKkWP7HxwFHjOeZgZMiGbMiQLbSuQPkkz6KBJgvQvXTz6lmBUR4/kPWWicYj/VJETFqo0c0Nc7YWGdUfovCOMK/Fg4nz03Rc+WeDLOQ9t0lAPUEZCl0MJpYebrRfq2UE=</D></RSAKeyValue>";
                case 1834:
                    return "ngIeFu9mtfBsRrsRsA7+uiiVS2SsVzDejJvhBN0TRwqPvjFOejVJjVEq2UHOJJHEvh9EaLmkjPVKKxjfhrz2T0cBP4PgeKyHUuSTt/DrwlNNj2u3A0Ww19eIkoYNwCUf8r8I0UB52vkLq6L5kpXdgmgonTiT9ZwarMxIc72x2L0=";
                case 2182:
                    return "wg8qb0JOUseM1fxIXOCeVHVgvfu0grmkiuZtztgP+B1QK2mlDKRqU/XEpKy2kj5Jip70uM2zM+9ywp0JBLW3pP1/0IOdmmf7qTH+GgqRnCuHcRNBwL4VxLQEYYG0qzNvud0eMwdF8WxVLjp03qhZvFU06D83tf4uMZa8NtvQgfM=";
                case 2530:
                    return "SHA1";
                case 2542:
                    return "IV";
                case 2550:
                    return "Key";
                case 2560:
                // Stacked labels share one return, so these two ids stay equal; changing the text
                // changes it for both.
                case 2648:
                    return @"Software\VELDATIX\Wizard";
                case 3892:
                case 4376:
                    return "LicenceKey";
                case 3972:
                    return "InstallationDate";
                case 4052:
                case 4296:
                case 4522:
                    return "LastCheckTime";
                case 4132:
                case 4456:
                    return "The trial period of VELDATIX Wizard has expired. Please enter a licence key.";
                case 4198:
                    // The {0} placeholder is for a composite format call such as string.Format,
                    // which puts the number of days left in its place.
                    return "VELDATIX Wizard trial version: {0} days left.";
                case 4230:
                    return "The trial period of VELDATIX Wizard has expired.";
                case 4602:
                    return "VELDATIX Wizard is not licensed and its trial period has expired.";
                default:
                    // An unknown id gives null rather than an exception.
                    return null;
            }
        }
    }
}
