/*
 * Finds the upcoming wall-clock offset changes of an IANA time zone through NodaTime's TZDB
 * provider and packs them into fixed-size arrays for a legacy consumer. GetUpcomingTransitions
 * walks zone intervals from now to about forty years ahead and keeps only the boundaries where the
 * wall offset really changes, up to a maximum count. BuildLegacyDaylightSchedule maps the id
 * through PipeStatic.TimezoneRepository.GetLegacyScheduleTzId, reads the current local time and
 * offset, then copies each transition's local time and offset delta into preallocated arrays.
 * Unused slots keep a 1970-01-01 placeholder and a zero delta.
 */
using System.Collections.Generic;
using NodaTime;
using NodaTime.TimeZones;

namespace PipeStudio
{
    public sealed class IanaTimezoneTransition
    {
        public IanaTimezoneTransition(
            System.DateTime localDateTime,
            int offsetBeforeSeconds,
            int offsetAfterSeconds)
        {
            LocalDateTime = localDateTime;
            OffsetBeforeSeconds = offsetBeforeSeconds;
            OffsetAfterSeconds = offsetAfterSeconds;
            // Positive when clocks go forward and negative when they go back, e.g. before 3600 and
            // after 7200 gives 3600.
            DeltaSeconds = offsetAfterSeconds - offsetBeforeSeconds;
        }

        public System.DateTime LocalDateTime { get; }
        public int OffsetBeforeSeconds { get; }
        public int OffsetAfterSeconds { get; }
        public int DeltaSeconds { get; }
    }

    public sealed class LegacyDaylightSchedule
    {
        public LegacyDaylightSchedule(
            System.DateTime[] daylight,
            int[] daylightOffset,
            bool hasTransitions,
            System.DateTime currentLocalDateTime,
            int currentOffsetSeconds)
        {
            Daylight = daylight;
            DaylightOffset = daylightOffset;
            HasTransitions = hasTransitions;
            CurrentLocalDateTime = currentLocalDateTime;
            CurrentOffsetSeconds = currentOffsetSeconds;
        }

        public System.DateTime[] Daylight { get; }
        public int[] DaylightOffset { get; }
        public bool HasTransitions { get; }
        public System.DateTime CurrentLocalDateTime { get; }
        public int CurrentOffsetSeconds { get; }
    }

    public static class IanaTimezoneService
    {
        /// <summary>
        /// Fills unused array slots, and is also the current local time reported when the zone id
        /// is not found.
        /// </summary>
        private static readonly System.DateTime LegacyEmptyTransition = new System.DateTime(1970, 1, 1);
        private const int DefaultLegacyCapacity = 32;
        private const int SearchHorizonYears = 40;

        public static List<IanaTimezoneTransition> GetUpcomingTransitions(
            PipeStatic.RegionEntry region,
            int maxTransitions = DefaultLegacyCapacity)
        {
            // A null region gives an empty list here, while BuildLegacyDaylightSchedule passes a
            // null id on instead.
            if (region == null)
            {
                return new List<IanaTimezoneTransition>();
            }

            return GetUpcomingTransitions(region.TzId, maxTransitions);
        }

        public static List<IanaTimezoneTransition> GetUpcomingTransitions(
            string tzId,
            int maxTransitions = DefaultLegacyCapacity)
        {
            List<IanaTimezoneTransition> transitions = new List<IanaTimezoneTransition>();
            if (string.IsNullOrWhiteSpace(tzId) || maxTransitions <= 0)
            {
                return transitions;
            }

            DateTimeZone zone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(tzId);
            if (zone == null)
            {
                return transitions;
            }

            Instant now = SystemClock.Instance.GetCurrentInstant();
            // 366 days per year keeps the window at least forty years long across leap years; 40 *
            // 366 = 14640 days.
            Instant searchEnd = now.Plus(Duration.FromDays(SearchHorizonYears * 366));
            ZoneInterval previousInterval = null;
            // The first interval, which contains now, only seeds previousInterval, so a change is
            // recorded at the start of each later interval.
            foreach (ZoneInterval interval in zone.GetZoneIntervals(now, searchEnd))
            {
                if (previousInterval != null)
                {
                    int offsetBeforeSeconds = (int)previousInterval.WallOffset.ToTimeSpan().TotalSeconds;
                    int offsetAfterSeconds = (int)interval.WallOffset.ToTimeSpan().TotalSeconds;
                    // Adjacent intervals can share the same wall offset, for example when only the
                    // standard/savings split changes; these produce no entry.
                    if (offsetBeforeSeconds != offsetAfterSeconds)
                    {
                        // The change instant is shown with the old offset, so the local time is
                        // the wall clock just before it jumps: a change at 01:00 UTC from +00:00
                        // to +01:00 gives 01:00, not 02:00.
                        System.DateTime localDateTime = interval.Start
                            .WithOffset(previousInterval.WallOffset)
                            .LocalDateTime
                            .ToDateTimeUnspecified();

                        transitions.Add(new IanaTimezoneTransition(
                            localDateTime,
                            offsetBeforeSeconds,
                            offsetAfterSeconds));

                        if (transitions.Count >= maxTransitions)
                        {
                            break;
                        }
                    }
                }

                previousInterval = interval;
            }

            return transitions;
        }

        public static LegacyDaylightSchedule BuildLegacyDaylightSchedule(
            PipeStatic.RegionEntry region,
            int capacity = DefaultLegacyCapacity)
        {
            return BuildLegacyDaylightSchedule(region?.TzId, capacity);
        }

        public static LegacyDaylightSchedule BuildLegacyDaylightSchedule(
            string tzId,
            int capacity = DefaultLegacyCapacity)
        {
            // A negative capacity becomes empty arrays instead of failing in the array allocation
            // below.
            if (capacity < 0)
            {
                capacity = 0;
            }

            System.DateTime[] daylight = new System.DateTime[capacity];
            int[] daylightOffset = new int[capacity];
            for (int i = 0; i < capacity; i++)
            {
                daylight[i] = LegacyEmptyTransition;
            }

            System.DateTime currentLocalDateTime = LegacyEmptyTransition;
            int currentOffsetSeconds = 0;

            string legacyTzId = PipeStatic.TimezoneRepository.GetLegacyScheduleTzId(tzId);
            DateTimeZone zone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(legacyTzId);
            // For an unknown id, the current time and offset stay at the placeholder and 0.
            // GetUpcomingTransitions then returns an empty list, so HasTransitions is false.
            if (zone != null)
            {
                // This clock read is separate from the one inside GetUpcomingTransitions, so the
                // current values and the search start can differ slightly.
                ZonedDateTime now = SystemClock.Instance
                    .GetCurrentInstant()
                    .InZone(zone);
                currentLocalDateTime = now.LocalDateTime.ToDateTimeUnspecified();
                currentOffsetSeconds = (int)now.Offset.ToTimeSpan().TotalSeconds;
            }

            // Passing capacity as the limit means a capacity of 0 returns an empty list at once,
            // and no more transitions come back than the arrays can hold.
            List<IanaTimezoneTransition> transitions = GetUpcomingTransitions(
                legacyTzId,
                capacity);

            for (int i = 0; i < transitions.Count && i < capacity; i++)
            {
                daylight[i] = transitions[i].LocalDateTime;
                daylightOffset[i] = transitions[i].DeltaSeconds;
            }

            return new LegacyDaylightSchedule(
                daylight,
                daylightOffset,
                transitions.Count > 0,
                currentLocalDateTime,
                currentOffsetSeconds);
        }
    }
}
