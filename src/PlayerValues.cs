/*
 * Keeps the player's save data in PlayerPrefs as strings, passing every key and value through a
 * character substitution so neither is stored as typed. getValue and setValue do the encoding and
 * decoding, and every other method goes through them. Those methods build keys either from a car
 * name, an underscore and a field name, or from fixed names such as PLAYERMONEY and CURRENTCAR.
 * addCarData seeds defaults for a car the first time it is seen, while visualUpdate and addTurbo
 * overwrite fields only on cars whose stored flags read exactly "0". Numbers are stored as decimal
 * text and parsed back with Convert.ToInt32.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerValues
{
	/// <summary>
	/// Substitution applied to both keys and values on write. Only upper-case letters, digits and
	/// the characters comma, bar, underscore, braces, hyphen and full stop have entries. Any other
	/// character, including lower-case letters and spaces, makes the indexer throw
	/// KeyNotFoundException, so car names, field names and stored values must keep to this set.
	/// </summary>
	private static Dictionary<char, char> codeMap = new Dictionary<char, char>
	{
		{
			'A',
			'('
		},
		{
			'B',
			'w'
		},
		{
			'C',
			'u'
		},
		{
			'D',
			'a'
		},
		{
			'E',
			'p'
		},
		{
			'F',
			'o'
		},
		{
			'G',
			'z'
		},
		{
			'H',
			'i'
		},
		{
			'I',
			'h'
		},
		{
			'J',
			's'
		},
		{
			'K',
			'e'
		},
		{
			'L',
			'n'
		},
		{
			'M',
			'l'
		},
		{
			'N',
			'd'
		},
		{
			'O',
			'r'
		},
		{
			'P',
			't'
		},
		{
			'Q',
			'y'
		},
		{
			'R',
			'f'
		},
		{
			'S',
			'x'
		},
		{
			'T',
			'4'
		},
		{
			'U',
			'q'
		},
		{
			'V',
			'b'
		},
		{
			'W',
			'{'
		},
		{
			'X',
			'.'
		},
		{
			'Y',
			';'
		},
		{
			'Z',
			']'
		},
		{
			'0',
			'>'
		},
		{
			'1',
			'm'
		},
		{
			'2',
			'?'
		},
		{
			'3',
			'0'
		},
		{
			'4',
			':'
		},
		{
			'5',
			'}'
		},
		{
			'6',
			','
		},
		{
			'7',
			'+'
		},
		{
			'8',
			'-'
		},
		{
			'9',
			'<'
		},
		{
			',',
			')'
		},
		{
			'|',
			'['
		},
		{
			'_',
			'='
		},
		{
			'{',
			'1'
		},
		{
			'}',
			'7'
		},
		{
			'-',
			'*'
		},
		{
			'.',
			'^'
		}
	};

	/// <summary>
	/// Used only on read, to turn each stored value character back; keys are never decoded, because
	/// lookups encode the requested key and compare encoded forms. A stored character with no entry
	/// here throws KeyNotFoundException.
	/// </summary>
	private static Dictionary<char, char> decodeMap = new Dictionary<char, char>
	{
		{
			'(',
			'A'
		},
		{
			'w',
			'B'
		},
		{
			'u',
			'C'
		},
		{
			'a',
			'D'
		},
		{
			'p',
			'E'
		},
		{
			'o',
			'F'
		},
		{
			'z',
			'G'
		},
		{
			'i',
			'H'
		},
		{
			'h',
			'I'
		},
		{
			's',
			'J'
		},
		{
			'e',
			'K'
		},
		{
			'n',
			'L'
		},
		{
			'l',
			'M'
		},
		{
			'd',
			'N'
		},
		{
			'r',
			'O'
		},
		{
			't',
			'P'
		},
		{
			'y',
			'Q'
		},
		{
			'f',
			'R'
		},
		{
			'x',
			'S'
		},
		{
			'4',
			'T'
		},
		{
			'q',
			'U'
		},
		{
			'b',
			'V'
		},
		{
			'{',
			'W'
		},
		{
			'.',
			'X'
		},
		{
			';',
			'Y'
		},
		{
			']',
			'Z'
		},
		{
			'>',
			'0'
		},
		{
			'm',
			'1'
		},
		{
			'?',
			'2'
		},
		{
			'0',
			'3'
		},
		{
			':',
			'4'
		},
		{
			'}',
			'5'
		},
		{
			',',
			'6'
		},
		{
			'+',
			'7'
		},
		{
			'-',
			'8'
		},
		{
			'<',
			'9'
		},
		{
			')',
			','
		},
		{
			'[',
			'|'
		},
		{
			'=',
			'_'
		},
		{
			'1',
			'{'
		},
		{
			'7',
			'}'
		},
		{
			'*',
			'-'
		},
		{
			'^',
			'.'
		}
	};

	public static GameObject currentCarObject;

	/// <summary>
	/// Encodes the key one character at a time, reads the string under the encoded key, then
	/// decodes each stored character. PlayerPrefs.GetString returns an empty string for a key never
	/// written, so a missing entry decodes to an empty string, not "0"; the == "0" checks elsewhere
	/// rely on that difference.
	/// </summary>
	public static string getValue(string key)
	{
		string encodedKey = string.Empty;
		for (int i = 0; i < key.Length; i++)
		{
			encodedKey += codeMap[key[i]];
		}
		string stored = PlayerPrefs.GetString(encodedKey);
		string decoded = string.Empty;
		for (int j = 0; j < stored.Length; j++)
		{
			decoded += decodeMap[stored[j]];
		}
		return decoded;
	}

	/// <summary>
	/// Key and value are both encoded with codeMap, and any earlier entry under the same key is
	/// overwritten.
	/// </summary>
	public static void setValue(string key, string val)
	{
		string encodedKey = string.Empty;
		for (int i = 0; i < key.Length; i++)
		{
			encodedKey += codeMap[key[i]];
		}
		string encodedValue = string.Empty;
		for (int j = 0; j < val.Length; j++)
		{
			encodedValue += codeMap[val[j]];
		}
		PlayerPrefs.SetString(encodedKey, encodedValue);
	}

	/// <summary>
	/// Parses the field as a base-10 integer. A field never written comes back as an empty string,
	/// and Convert.ToInt32 throws FormatException on it, so addCarData must have seeded the car
	/// first.
	/// </summary>
	public static int elementInDataSet(string carName, string elementName)
	{
		return Convert.ToInt32(getValue(carName + "_" + elementName));
	}

	/// <summary>
	/// Returns the decoded text unparsed, for colour strings such as "95.95.95" that are not
	/// integers.
	/// </summary>
	public static string paintInDataSet(string carName, string elementName)
	{
		return getValue(carName + "_" + elementName);
	}

	public static void replaceElementInDataSet(string carName, string elementName, string val)
	{
		setValue(carName + "_" + elementName, val);
	}

	/// <summary>
	/// Same parse rule: the PLAYERMONEY entry must already exist, or this throws FormatException.
	/// </summary>
	public static int playerMoney()
	{
		return Convert.ToInt32(getValue("PLAYERMONEY"));
	}

	/// <summary>
	/// Read-modify-write of the balance with no lower bound. Spending 300 from 200 stores "-100",
	/// which encodes because the hyphen has an entry in codeMap.
	/// </summary>
	public static void spendMoney(int howMuch)
	{
		setValue("PLAYERMONEY", "" + (playerMoney() - howMuch));
	}

	/// <summary>
	/// Plain int addition, so a sum above int.MaxValue wraps to a negative balance.
	/// </summary>
	public static void earnMoney(int howMuch)
	{
		setValue("PLAYERMONEY", "" + (playerMoney() + howMuch));
	}

	/// <summary>
	/// True only for the exact text "1"; a missing entry reads as an empty string and counts as not
	/// bought.
	/// </summary>
	public static bool isCarBought(string carName)
	{
		return getValue(carName + "_ISBOUGHT") == "1";
	}

	/// <summary>
	/// Seeds every per-car field once. Presence is tested with PlayerPrefs.HasKey on the encoded
	/// ISBOUGHT key, because getValue cannot tell a missing entry from an empty one. If the flag
	/// already exists, no field is touched, so upgrades and tuning saved earlier are kept.
	/// </summary>
	public static void addCarData(string carName)
	{
		string key = string.Empty;
		string isBoughtKey = carName + "_ISBOUGHT";
		for (int i = 0; i < isBoughtKey.Length; i++)
		{
			key += codeMap[isBoughtKey[i]];
		}
		if (!PlayerPrefs.HasKey(key))
		{
			Debug.Log("New car " + carName);
			setValue(carName + "_ISBOUGHT", "0");
			setValue(carName + "_ENGINE", "0");
			setValue(carName + "_ENGINEMAX", "0");
			setValue(carName + "_TURBO", "0");
			setValue(carName + "_TURBOMAX", "0");
			setValue(carName + "_TRANSMISSION", "0");
			setValue(carName + "_TRANSMISSIONMAX", "0");
			setValue(carName + "_WEIGHT", "0");
			setValue(carName + "_WEIGHTMAX", "0");
			setValue(carName + "_BRAKES", "0");
			setValue(carName + "_BRAKESMAX", "0");
			// Tuning defaults are slider positions that TuningSlider reads back: 17 is the zero
			// point for suspension height, and a camber of 15 is shown there as -5 degrees.
			setValue(carName + "_TURBOPSI", "100");
			setValue(carName + "_BRAKEBIAS", "70");
			setValue(carName + "_FRONTSUSPENSION", "17");
			setValue(carName + "_REARSUSPENSION", "17");
			setValue(carName + "_FRONTCAMBER", "15");
			setValue(carName + "_REARCAMBER", "11");
			setValue(carName + "_BRAKEPRESSURE", "100");
			setValue(carName + "_PAINTTYPE", "1");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			// Colours are three dot-separated percentages for red, green and blue, which
			// VisualLoader.colorConverter splits and divides by 100.
			setValue(carName + "_BODYCOLOR", "1.1.1");
			setValue(carName + "_RIMSCOLOR", "95.95.95");
			setValue(carName + "_CURRENTRIMS", "2");
		}
		else
		{
			Debug.Log("Its car from older version " + carName);
		}
	}

	/// <summary>
	/// Resets the paint type, rim paint type, both colours and the rim choice of each listed car
	/// whose ISBOUGHT flag reads exactly "0", so bought cars keep what the player chose. A car that
	/// addCarData never seeded reads as empty, fails the test and is skipped, so these resets only
	/// take effect after the cars have been added.
	/// </summary>
	public static void visualUpdate()
	{
		string carName = string.Empty;
		if (getValue("AE86_ISBOUGHT") == "0")
		{
			carName = "AE86";
			setValue(carName + "_PAINTTYPE", "1");
			setValue(carName + "_RIMSPAINTTYPE", "1");
			setValue(carName + "_BODYCOLOR", "100.100.100");
			setValue(carName + "_RIMSCOLOR", "1.1.1");
			setValue(carName + "_CURRENTRIMS", "6");
		}
		if (getValue("240SX_ISBOUGHT") == "0")
		{
			carName = "240SX";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "0.12.13");
			setValue(carName + "_RIMSCOLOR", "90.90.90");
			setValue(carName + "_CURRENTRIMS", "1");
		}
		if (getValue("FRLD_ISBOUGHT") == "0")
		{
			carName = "FRLD";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "1");
			setValue(carName + "_BODYCOLOR", "88.10.10");
			setValue(carName + "_RIMSCOLOR", "1.1.1");
			setValue(carName + "_CURRENTRIMS", "6");
		}
		if (getValue("FRLD_ISBOUGHT") == "0")
		{
			carName = "FRLD";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "1");
			setValue(carName + "_BODYCOLOR", "88.10.10");
			setValue(carName + "_RIMSCOLOR", "1.1.1");
			setValue(carName + "_CURRENTRIMS", "6");
		}
		if (getValue("E36_ISBOUGHT") == "0")
		{
			carName = "E36";
			setValue(carName + "_PAINTTYPE", "1");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "1.1.1");
			setValue(carName + "_RIMSCOLOR", "95.95.95");
			setValue(carName + "_CURRENTRIMS", "15");
		}
		if (getValue("EVO_ISBOUGHT") == "0")
		{
			carName = "EVO";
			setValue(carName + "_PAINTTYPE", "3");
			setValue(carName + "_RIMSPAINTTYPE", "1");
			setValue(carName + "_BODYCOLOR", "49.49.49");
			setValue(carName + "_RIMSCOLOR", "5.5.5");
			setValue(carName + "_CURRENTRIMS", "2");
		}
		if (getValue("WRX_ISBOUGHT") == "0")
		{
			carName = "WRX";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "2");
			setValue(carName + "_BODYCOLOR", "2.41.73");
			setValue(carName + "_RIMSCOLOR", "100.100.100");
			setValue(carName + "_CURRENTRIMS", "15");
		}
		if (getValue("S15_ISBOUGHT") == "0")
		{
			carName = "S15";
			setValue(carName + "_PAINTTYPE", "1");
			setValue(carName + "_RIMSPAINTTYPE", "2");
			setValue(carName + "_BODYCOLOR", "97.87.0");
			setValue(carName + "_RIMSCOLOR", "18.18.18");
			setValue(carName + "_CURRENTRIMS", "9");
		}
		if (getValue("RX7_ISBOUGHT") == "0")
		{
			carName = "RX7";
			setValue(carName + "_PAINTTYPE", "3");
			setValue(carName + "_RIMSPAINTTYPE", "2");
			setValue(carName + "_BODYCOLOR", "90.90.90");
			setValue(carName + "_RIMSCOLOR", "18.18.18");
			setValue(carName + "_CURRENTRIMS", "1");
		}
		if (getValue("GT86_ISBOUGHT") == "0")
		{
			carName = "GT86";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "0.46.93");
			setValue(carName + "_RIMSCOLOR", "26.26.26");
			setValue(carName + "_CURRENTRIMS", "4");
		}
		if (getValue("SPR_ISBOUGHT") == "0")
		{
			carName = "SPR";
			setValue(carName + "_PAINTTYPE", "1");
			setValue(carName + "_RIMSPAINTTYPE", "2");
			setValue(carName + "_BODYCOLOR", "100.48.0");
			setValue(carName + "_RIMSCOLOR", "90.90.90");
			setValue(carName + "_CURRENTRIMS", "2");
		}
		if (getValue("M1_ISBOUGHT") == "0")
		{
			carName = "M1";
			setValue(carName + "_PAINTTYPE", "3");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "95.0.19");
			setValue(carName + "_RIMSCOLOR", "100.100.100");
			setValue(carName + "_CURRENTRIMS", "1");
		}
		if (getValue("G35_ISBOUGHT") == "0")
		{
			carName = "G35";
			setValue(carName + "_PAINTTYPE", "3");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "28.28.28");
			setValue(carName + "_RIMSCOLOR", "100.100.100");
			setValue(carName + "_CURRENTRIMS", "14");
		}
		if (getValue("CLA45_ISBOUGHT") == "0")
		{
			carName = "CLA45";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "0.0.0");
			setValue(carName + "_RIMSCOLOR", "97.97.97");
			setValue(carName + "_CURRENTRIMS", "5");
		}
		if (getValue("FRS_ISBOUGHT") == "0")
		{
			carName = "FRS";
			setValue(carName + "_PAINTTYPE", "1");
			setValue(carName + "_RIMSPAINTTYPE", "1");
			setValue(carName + "_BODYCOLOR", "18.18.18");
			setValue(carName + "_RIMSCOLOR", "52.100.0");
			setValue(carName + "_CURRENTRIMS", "8");
		}
		if (getValue("Z370_ISBOUGHT") == "0")
		{
			carName = "Z370";
			// Paint type 0 selects the first of the four body materials in VisualLoader; the other
			// cars here use 1 to 3.
			setValue(carName + "_PAINTTYPE", "0");
			setValue(carName + "_RIMSPAINTTYPE", "1");
			setValue(carName + "_BODYCOLOR", "88.88.88");
			setValue(carName + "_RIMSCOLOR", "9.9.9");
			setValue(carName + "_CURRENTRIMS", "15");
		}
		if (getValue("R34_ISBOUGHT") == "0")
		{
			carName = "R34";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "2");
			setValue(carName + "_BODYCOLOR", "3.42.76");
			setValue(carName + "_RIMSCOLOR", "93.93.93");
			setValue(carName + "_CURRENTRIMS", "2");
		}
		if (getValue("GS_ISBOUGHT") == "0")
		{
			carName = "GS";
			setValue(carName + "_PAINTTYPE", "2");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "5.5.5");
			setValue(carName + "_RIMSCOLOR", "97.97.97");
			setValue(carName + "_CURRENTRIMS", "5");
		}
		if (getValue("SXT_ISBOUGHT") == "0")
		{
			carName = "SXT";
			setValue(carName + "_PAINTTYPE", "3");
			setValue(carName + "_RIMSPAINTTYPE", "2");
			setValue(carName + "_BODYCOLOR", "31.31.31");
			setValue(carName + "_RIMSCOLOR", "9.9.9");
			setValue(carName + "_CURRENTRIMS", "15");
		}
		if (getValue("R35_ISBOUGHT") == "0")
		{
			carName = "R35";
			setValue(carName + "_PAINTTYPE", "3");
			setValue(carName + "_RIMSPAINTTYPE", "3");
			setValue(carName + "_BODYCOLOR", "78.78.78");
			setValue(carName + "_RIMSCOLOR", "15.15.15");
			setValue(carName + "_CURRENTRIMS", "2");
		}
		if (getValue("RWB_ISBOUGHT") == "0")
		{
			carName = "RWB";
			setValue(carName + "_PAINTTYPE", "1");
			setValue(carName + "_RIMSPAINTTYPE", "2");
			setValue(carName + "_BODYCOLOR", "0.51.92");
			setValue(carName + "_RIMSCOLOR", "14.14.14");
			setValue(carName + "_CURRENTRIMS", "10");
		}
	}

	/// <summary>
	/// Gives each listed car a starting turbo level, written to both TURBO and TURBOMAX, only while
	/// TURBOMAX still reads "0". On later calls a non-zero maximum leaves the player's turbo
	/// setting alone, and a car with no TURBOMAX entry reads as empty and is skipped.
	/// </summary>
	public static void addTurbo()
	{
		if (getValue("RX7_TURBOMAX") == "0")
		{
			setValue("RX7_TURBO", "1");
			setValue("RX7_TURBOMAX", "1");
		}
		if (getValue("FRS_TURBOMAX") == "0")
		{
			setValue("FRS_TURBO", "1");
			setValue("FRS_TURBOMAX", "1");
		}
		if (getValue("RWB_TURBOMAX") == "0")
		{
			setValue("RWB_TURBO", "2");
			setValue("RWB_TURBOMAX", "2");
		}
		if (getValue("GT86_TURBOMAX") == "0")
		{
			setValue("GT86_TURBO", "1");
			setValue("GT86_TURBOMAX", "1");
		}
		if (getValue("R34_TURBOMAX") == "0")
		{
			setValue("R34_TURBO", "1");
			setValue("R34_TURBOMAX", "1");
		}
		if (getValue("M1_TURBOMAX") == "0")
		{
			setValue("M1_TURBO", "2");
			setValue("M1_TURBOMAX", "2");
		}
		if (getValue("CLA45_TURBOMAX") == "0")
		{
			setValue("CLA45_TURBO", "3");
			setValue("CLA45_TURBOMAX", "3");
		}
		if (getValue("EVO_TURBOMAX") == "0")
		{
			setValue("EVO_TURBO", "2");
			setValue("EVO_TURBOMAX", "2");
		}
		if (getValue("R35_TURBOMAX") == "0")
		{
			setValue("R35_TURBO", "2");
			setValue("R35_TURBOMAX", "2");
		}
		if (getValue("SPR_TURBOMAX") == "0")
		{
			setValue("SPR_TURBO", "1");
			setValue("SPR_TURBOMAX", "1");
		}
		if (getValue("WRX_TURBOMAX") == "0")
		{
			setValue("WRX_TURBO", "2");
			setValue("WRX_TURBOMAX", "2");
		}
		if (getValue("S15_TURBOMAX") == "0")
		{
			setValue("S15_TURBO", "1");
			setValue("S15_TURBOMAX", "1");
		}
	}

	/// <summary>
	/// Writes "1", the only value isCarBought accepts as bought.
	/// </summary>
	public static void addCar(string carName)
	{
		setValue(carName + "_ISBOUGHT", "1");
	}

	/// <summary>
	/// The name is encoded like any value, so it must use only characters in codeMap. SpawnPoint
	/// later loads the car prefab by the decoded name.
	/// </summary>
	public static void setCurrentCar(string carName)
	{
		setValue("CURRENTCAR", carName);
	}
}
