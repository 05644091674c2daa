/*
 * Stores player counters and strings in PlayerPrefs as AES.Encrypt text, each under its own key
 * name and its own encryption key. Every getter encrypts its default, reads the stored text with
 * that as fallback, and decrypts it. A stored value that fails to decrypt or parse is overwritten
 * with the encrypted default and reported as an Analytics custom event, and the default is
 * returned. Setters encrypt the given string as it is, so callers must pass text the matching
 * getter can parse. A getter and its setter must also keep the same key name and key.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Text;

/*----------------------------------------------------------
 * дополнительные функции для работы с зашифрованными значениями
 * ---------------------------------------------------------*/
public static class SecureValues {
    /// <summary>
    /// With nothing saved, the default 1 round-trips: encrypted "1" is read back, decrypted and
    /// parsed to 1. If the stored text cannot be decrypted, the default's plaintext is used instead
    /// and the store is reset, so the day restarts at 1.
    /// </summary>
    public static int GetCurDay() {
        string pwdStr = "<day-key-placeholder>"; // для шифрования
        string valueType = "Day";

        int value = 1;
        // Encrypting the default first gives GetString a fallback in the same encrypted form as a
        // saved value, so both take the same decrypt path.
        string valueCrypt = AES.Encrypt(value.ToString(), pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        string valueDecryptStr = null;
        try {
            valueDecryptStr = AES.Decrypt(valueDecrypt, pwdStr);
        } catch(Exception ex) {
            valueDecryptStr = AES.Decrypt(valueCrypt, pwdStr);
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("curDayDecrypt failed");
        }

        try {
            // Text that decrypts but is not a number also resets to 1 and rewrites the stored
            // default.
            value = Int32.Parse(valueDecryptStr);
        } catch(Exception ex) {
            value = 1;
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("curDayParse failed");
        }

        return value;
    }

    /// <summary>
    /// Defaults to the current time, written with DateTime.ToString and read with DateTime.Parse,
    /// so a missing or damaged value reads as now.
    /// </summary>
    public static DateTime GetDateLate() {
        string pwdStr = "<day-key-placeholder>"; // для шифрования
        string valueType = "LastPlayTime";

        DateTime value = DateTime.Now;
        string valueCrypt = AES.Encrypt(value.ToString(), pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        string valueDecryptStr = null;
        try {
            valueDecryptStr = AES.Decrypt(valueDecrypt, pwdStr);
        } catch(Exception ex) {
            valueDecryptStr = AES.Decrypt(valueCrypt, pwdStr);
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("dateLateDecrypt failed");
        }

        try {
            value = DateTime.Parse(valueDecryptStr);
        } catch(Exception ex) {
            value = DateTime.Now;
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("dateLateParse failed");
        }

        return value;
    }

    /// <summary>
    /// Takes text rather than an int, so the caller formats the number; anything Int32.Parse
    /// rejects is later reset to 1 by GetCurDay.
    /// </summary>
    public static void SetCurDay(string value) {
        string pwdStr = "<day-key-placeholder>"; // для шифрования
        string valueType = "Day";

        string valueCrypt = AES.Encrypt(value, pwdStr);

        PlayerPrefs.SetString(valueType, valueCrypt);
    }

    /// <summary>
    /// The string should be in a form DateTime.Parse accepts, or GetDateLate falls back to the
    /// current time.
    /// </summary>
    public static void SetDateLate(string value) {
        string pwdStr = "<day-key-placeholder>"; // для шифрования
        string valueType = "LastPlayTime";

        string valueCrypt = AES.Encrypt(value, pwdStr);

        PlayerPrefs.SetString(valueType, valueCrypt);
    }

    /// <summary>
    /// Returns the decrypted text unparsed, under one key per car index, defaulting to "99999999".
    /// Only a decryption failure triggers a reset, so any text that decrypts passes through.
    /// </summary>
    public static string GetInstalledPartsStr2(int carIndex) {
        string pwdStr = "<parts-key-placeholder>"; // для шифрования
        string valueType = "InstalledParts2" + carIndex;

        string value = "99999999";
        string valueCrypt = AES.Encrypt(value, pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        string valueDecryptStr = null;
        try {
            valueDecryptStr = AES.Decrypt(valueDecrypt, pwdStr);
        } catch(Exception ex) {
            valueDecryptStr = AES.Decrypt(valueCrypt, pwdStr);
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("installedPartsStr2Decrypt failed");
        }

        return valueDecryptStr;
    }

    /// <summary>
    /// Overwrites the car's saved string; GetInstalledPartsStr2 returns whatever is stored here
    /// after decryption.
    /// </summary>
    public static void SetInstalledPartsStr2(string value, int carIndex) {
        string pwdStr = "<parts-key-placeholder>"; // для шифрования
        string valueType = "InstalledParts2" + carIndex;

        string valueCrypt = AES.Encrypt(value, pwdStr);

        PlayerPrefs.SetString(valueType, valueCrypt);
    }

    /// <summary>
    /// Returns the stored ciphertext for the car without decrypting it, or the freshly encrypted
    /// default when nothing is saved.
    /// </summary>
    public static string GetInstalledPartsStr2Encrypt(int carIndex) {
        string pwdStr = "<parts-key-placeholder>"; // для шифрования
        string valueType = "InstalledParts2" + carIndex;

        string value = "99999999";
        string valueCrypt = AES.Encrypt(value, pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        return valueDecrypt;
    }

    /// <summary>
    /// The default status is empty, and as with the parts string, the result is returned without
    /// parsing.
    /// </summary>
    public static string GetStatus() {
        string pwdStr = "<status-key-placeholder>"; // для шифрования
        string valueType = "Status";

        string value = string.Empty;
        string valueCrypt = AES.Encrypt(value, pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        string valueDecryptStr = null;
        try {
            valueDecryptStr = AES.Decrypt(valueDecrypt, pwdStr);
        } catch(Exception ex) {
            valueDecryptStr = AES.Decrypt(valueCrypt, pwdStr);
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("statusDecrypt failed");
        }

        return valueDecryptStr;
    }

    public static void SetStatus(string value) {
        string pwdStr = "<status-key-placeholder>"; // для шифрования
        string valueType = "Status";

        string valueCrypt = AES.Encrypt(value, pwdStr);

        PlayerPrefs.SetString(valueType, valueCrypt);
    }

    /// <summary>
    /// Mileage falls back to 0. The text is read with float.Parse, so SetMileage should receive a
    /// string float.Parse accepts.
    /// </summary>
    public static float GetMileage() {
        string pwdStr = "<mileage-key-placeholder>"; // для шифрования
        string valueType = "Mileage";

        float value = 0.0f;
        string valueCrypt = AES.Encrypt(value.ToString(), pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        string valueDecryptStr = null;
        try {
            valueDecryptStr = AES.Decrypt(valueDecrypt, pwdStr);
        } catch(Exception ex) {
            valueDecryptStr = AES.Decrypt(valueCrypt, pwdStr);
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("mileageDecrypt failed");
        }

        try {
            value = float.Parse(valueDecryptStr);
        } catch(Exception ex) {
            value = 0.0f;
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("mileageParse failed");
        }

        return value;
    }

    public static void SetMileage(string value) {
        string pwdStr = "<mileage-key-placeholder>"; // для шифрования
        string valueType = "Mileage";

        string valueCrypt = AES.Encrypt(value, pwdStr);

        PlayerPrefs.SetString(valueType, valueCrypt);
    }

    /// <summary>
    /// The win count follows the GetCurDay pattern, with default 0 instead of 1.
    /// </summary>
    public static int GetWinCount() {
        string pwdStr = "<win-key-placeholder>"; // для шифрования
        string valueType = "Win";

        int value = 0;
        string valueCrypt = AES.Encrypt(value.ToString(), pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        string valueDecryptStr = null;
        try {
            valueDecryptStr = AES.Decrypt(valueDecrypt, pwdStr);
        } catch(Exception ex) {
            valueDecryptStr = AES.Decrypt(valueCrypt, pwdStr);
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("curWinDecrypt failed");
        }

        try {
            value = Int32.Parse(valueDecryptStr);
        } catch(Exception ex) {
            value = 0;
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("curWinParse failed");
        }

        return value;
    }

    public static void SetWinCount(string value) {
        string pwdStr = "<win-key-placeholder>"; // для шифрования
        string valueType = "Win";

        string valueCrypt = AES.Encrypt(value, pwdStr);

        PlayerPrefs.SetString(valueType, valueCrypt);
    }

    /// <summary>
    /// The race count follows the same pattern under its own key, also defaulting to 0.
    /// </summary>
    public static int GetRaceCount() {
        string pwdStr = "<race-key-placeholder>"; // для шифрования
        string valueType = "Race";

        int value = 0;
        string valueCrypt = AES.Encrypt(value.ToString(), pwdStr);

        string valueDecrypt = PlayerPrefs.GetString(valueType, valueCrypt);

        string valueDecryptStr = null;
        try {
            valueDecryptStr = AES.Decrypt(valueDecrypt, pwdStr);
        } catch(Exception ex) {
            valueDecryptStr = AES.Decrypt(valueCrypt, pwdStr);
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("curRaceDecrypt failed");
        }

        try {
            value = Int32.Parse(valueDecryptStr);
        } catch(Exception ex) {
            value = 0;
            PlayerPrefs.SetString(valueType, valueCrypt);
            Analytics.CustomEvent("curRaceParse failed");
        }

        return value;
    }

    public static void SetRaceCount(string value) {
        string pwdStr = "<race-key-placeholder>"; // для шифрования
        string valueType = "Race";

        string valueCrypt = AES.Encrypt(value, pwdStr);

        PlayerPrefs.SetString(valueType, valueCrypt);
    }

}
