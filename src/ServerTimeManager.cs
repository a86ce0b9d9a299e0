/*
 * Keeps an estimate of server time. SetServerTime stores a parsed server timestamp, and each read
 * first moves it forward by the UTC time that has passed on this device since the last set or
 * read. Until a time is set, reads follow the device's UTC clock.
 */
using System;
using UnityEngine;

public class ServerTimeManager
{

    public static readonly ServerTimeManager Instance = new ServerTimeManager();

    private bool _isSetServerTime = false;

    private DateTime _serverTime = DateTime.UtcNow;

    private DateTime _saveSetServerTime = DateTime.UtcNow;

    public bool IsSetServerTime
    {
        get { return _isSetServerTime; }
    }

    public void SetServerTime(string time)
    {
        try
        {
            // A string that DateTime.Parse rejects falls back to the device's UTC time, and the
            // flag below is still set.
            _serverTime = DateTime.Parse(time);
        }
        catch (System.Exception e)
        {
            _serverTime = DateTime.UtcNow;
            Debug.LogError(e);
        }
        _saveSetServerTime = DateTime.UtcNow;
        _isSetServerTime = true;
    }

    public DateTime GetServerDateTime()
    {
        UpdateServerTime();
        return _serverTime;
    }

    public string GetServerTimeString()
    {
        UpdateServerTime();
        return string.Format("{0:H:mm:ss}", _serverTime);
    }

    public bool CheckDayBefore(DateTime checkDate)
    {
        UpdateServerTime();

        // Compares only the day-of-month, so this is true whenever the two dates' day numbers
        // differ.
        return !(checkDate.Day == _serverTime.Day);
    }

    public Int32 GetD_Day(DateTime checkDate)
    {
        UpdateServerTime();
        TimeSpan dif = checkDate.Subtract(_serverTime);
        // The cast truncates toward zero, so 1.9 days gives 1 and -0.5 days gives 0.
        return (Int32)dif.TotalDays;        
    }

    void UpdateServerTime()
    {
        double diff = DateTime.UtcNow.Subtract(_saveSetServerTime).TotalSeconds;
        _saveSetServerTime = DateTime.UtcNow;
        _serverTime = _serverTime.AddSeconds(diff);
    }
}
