/*
 * Checks that SecureValues stores each value encrypted in PlayerPrefs and reads it back parsed,
 * and that a stored value which fails to decrypt or parse reads as its default, which is then
 * written back. The constructor reopens empty prefs, so each test starts with no saved values.
 */
using System;
using UnityEngine;
using Xunit;

public class SecureValuesTests
{
    public SecureValuesTests()
    {
        PlayerPrefs.Open(null);
    }

    [Fact]
    public void SavedValuesAreKeptEncryptedAndReadBack()
    {
        DateTime played = new DateTime(2026, 3, 4, 5, 6, 7);
        SecureValues.SetCurDay("3");
        // The date is stored as its string form, which keeps whole seconds, so it compares equal
        // on reading.
        SecureValues.SetDateLate(played.ToString());
        SecureValues.SetInstalledPartsStr2("10200000", 2);
        SecureValues.SetStatus("pro");
        SecureValues.SetMileage(12.5f.ToString());
        SecureValues.SetWinCount("4");
        SecureValues.SetRaceCount("9");

        Assert.Equal(3, SecureValues.GetCurDay());
        Assert.Equal(played, SecureValues.GetDateLate());
        Assert.Equal("10200000", SecureValues.GetInstalledPartsStr2(2));
        // Slot 1 was never written, so it reads as the all-nines default.
        Assert.Equal("99999999", SecureValues.GetInstalledPartsStr2(1));
        // For slot 2 the encrypted getter returns the raw pref stored under InstalledParts22.
        Assert.Equal(PlayerPrefs.GetString("InstalledParts22"), SecureValues.GetInstalledPartsStr2Encrypt(2));
        Assert.Equal("pro", SecureValues.GetStatus());
        Assert.Equal(12.5f, SecureValues.GetMileage());
        Assert.Equal(4, SecureValues.GetWinCount());
        Assert.Equal(9, SecureValues.GetRaceCount());
        // The raw prefs differ from the plain values, so they are not stored as plain text.
        Assert.NotEqual("3", PlayerPrefs.GetString("Day"));
        Assert.NotEqual("pro", PlayerPrefs.GetString("Status"));
    }

    [Fact]
    public void ValueThatFailsToDecryptOrParseIsResetToItsDefault()
    {
        PlayerPrefs.SetString("Day", "not a ciphertext");
        PlayerPrefs.SetString("Status", "AAAA");
        // The setter encrypts the text as is, so only parsing fails on reading.
        SecureValues.SetWinCount("many");

        Assert.Equal(1, SecureValues.GetCurDay());
        Assert.Equal("", SecureValues.GetStatus());
        Assert.Equal(0, SecureValues.GetWinCount());
        // the defaults were written back, so the next read decrypts and parses them
        Assert.Equal(1, SecureValues.GetCurDay());
        // Decrypting the raw pref with that value's key shows the default was written back
        // encrypted.
        Assert.Equal("1", AES.Decrypt(PlayerPrefs.GetString("Day"), "<day-key-placeholder>"));
        Assert.Equal("0", AES.Decrypt(PlayerPrefs.GetString("Win"), "<win-key-placeholder>"));
    }
}
