/*
 * Holds the summary figures of one race (car quality ratings, results, counts of timed inputs,
 * boosts and crew items used, currency, player and tournament identity) as plain public fields.
 * The dictionary property flattens them into a new string-keyed map of boxed values, for consumers
 * that take loosely typed key/value data.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Because this is a struct, assigning it or passing it by value copies every field, so changes
/// made to a copy do not reach the caller's instance.
/// </summary>
[Serializable]
public struct IxraLiaLogOverview
{
    public int mAccelerationQuality;
    public int mBrakingQuality;
    public int mHandlingQuality;
    public string mSceneName;
    public int mCurrentLap;
    public int mFinalPosition;
    public int mContinuesUsed;
    public int mNumInteractions;
    public int mNumGoodOrBetter;
    public int mNumGreatOrBetter;
    public int mNumPerfect;
    public int mNumLogRecords;
    public int mRaceTerminationType;
    public int mRacerType;
    public int mRacerID;
    public int mRaceCount;
    public int mBrakeHoldCount;
    public int mAccelerateReleaseCount;
    public int mScore;
    public int mCompulsivesUsed;
    public int mSmallMystery;
    public int mBigMystery;
    public int mBetterBraking;
    public int mBetterAcceleration;
    public int mPerfectScoreMore;
    public int mComboShield;
    public int mMoreTimeRaceStart;
    public int m2XRaceStart;
    public int mPerfectStartCombo;
    public int mCheckpoints;
    public int mLaps;
    public int mTeamManager;
    public int mChiefEngineer;
    public int mPersonalTrainer;
    public int mPublicist;

    /// <summary>
    /// These string fields start as null in a default instance, and the dictionary stores them as
    /// null values rather than leaving their keys out.
    /// </summary>
    public string mRaceOrdinal;
    public string mRaceId;
    public int mCoinsAwarded;
    public int mMaxCombo;
    public int mPlayerLevel;
    public string mUserID;
    public string mUserName;
    public string mTournamentId;
    public string mTournamentName;
    public int mFastestLap;
    public int mOvertakes;
    public int mBestLapScore;
    public int mError;
    public int mAvgTimingError;
    public int mCompulsivesCostC;
    public int mCompulsivesCostD;
    public int mCoins;
    public int mDiamonds;
    /// <summary>
    /// This is the only non-primitive, non-string field; the dictionary stores it as a formatted
    /// string rather than as a DateTime.
    /// </summary>
    public DateTime mTournamentStart;

    /// <summary>
    /// Each read builds a fresh dictionary from the current field values, so callers may change the
    /// result without affecting the struct, and later field changes do not appear in a dictionary
    /// already returned.
    /// </summary>
    public Dictionary<string, object> dictionary
    {
        get
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so any new entry needs a
            // key not already used below.
            Dictionary<string, object> log = new Dictionary<string, object>();

            log.Add("mAccelerationQuality", mAccelerationQuality);
            log.Add("mBrakingQuality", mBrakingQuality);
            log.Add("mHandlingQuality", mHandlingQuality);
            log.Add("mSceneName", mSceneName);
            log.Add("mFinalPosition", mFinalPosition);
            log.Add("mContinuesUsed", mContinuesUsed);
            log.Add("mNumInteractions", mNumInteractions);
            log.Add("mNumGoodOrBetter", mNumGoodOrBetter);
            log.Add("mNumGreatOrBetter", mNumGreatOrBetter);
            log.Add("mNumPerfect", mNumPerfect);
            log.Add("mNumLogRecords", mNumLogRecords);
            log.Add("mRaceTerminationType", mRaceTerminationType);
            log.Add("mRacerType", mRacerType);
            log.Add("mRacerID", mRacerID);
            log.Add("mRaceCount", mRaceCount);
            log.Add("mBrakeHoldCount", mBrakeHoldCount);
            log.Add("mAccelerateReleaseCount", mAccelerateReleaseCount);
            log.Add("mScore", mScore);
            log.Add("mCompulsivesUsed", mCompulsivesUsed);
            log.Add("m2XRaceStart", m2XRaceStart);
            log.Add("mComboShield", mComboShield);
            log.Add("mBetterAcceleration", mBetterAcceleration);
            log.Add("mBetterBraking", mBetterBraking);
            log.Add("mBigMystery", mBigMystery);
            log.Add("mMoreTimeRaceStart", mMoreTimeRaceStart);
            log.Add("mPerfectScoreMore", mPerfectScoreMore);
            log.Add("mPerfectStartCombo", mPerfectStartCombo);
            log.Add("mSmallMystery", mSmallMystery);
            log.Add("mTeamManager", mTeamManager);
            log.Add("mChiefEngineer", mChiefEngineer);
            log.Add("mPublicist", mPublicist);
            log.Add("mPersonalTrainer", mPersonalTrainer);
            log.Add("mLaps", mLaps);
            log.Add("mCheckpoints", mCheckpoints);
            log.Add("mRaceOrdinal", mRaceOrdinal);
            log.Add("mRaceId", mRaceId);
            log.Add("mCoinsAwarded", mCoinsAwarded);
            log.Add("mMaxCombo", mMaxCombo);
            log.Add("mPlayerLevel", mPlayerLevel);
            // Most keys match the field names, but a few do not: the user ID and user name go out
            // as playerUserId and playerUserName.
            log.Add("playerUserId", mUserID);
            log.Add("playerUserName", mUserName);
            log.Add("mTournamentId", mTournamentId);
            log.Add("mTournamentName", mTournamentName);
            log.Add("mFastestLap", mFastestLap);
            // This key and the timing error key further down also differ from their field names
            // (mOvertakes and mAvgTimingError).
            log.Add("mNumOvertakes", mOvertakes);
            log.Add("mBestLapScore", mBestLapScore);
            log.Add("mAverageTimingError", mAvgTimingError);
            log.Add("mCompulsivesCostC", mCompulsivesCostC);
            log.Add("mCompulsivesCostD", mCompulsivesCostD);
            log.Add("mCoins", mCoins);
            log.Add("mDiamonds", mDiamonds);
            // The custom pattern gives a 24-hour time with millisecond precision, and no time zone
            // or offset is written into the string.
            log.Add("mTournamentStart", mTournamentStart.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            log.Add("mError", mError);
            return log;
        }
    }
}
