/*
 * Converts internal model values (attendance method, corp type, politics type, project type) into
 * the codes an upstream service expects, and normalises strings. Each method is a standalone
 * extension with no shared state.
 */
using VelraTro.Security.Model;
using VelraTro.Security.Model.Enums.GZ;
using System;
using System.Runtime.CompilerServices;

namespace VelraTro.Security.Upstream.ShenZhen
{
    internal static class ObjectExtensions
    {
        /// <summary>
        /// Returns the trimmed string, or null when HasVal reports no value.
        /// </summary>
        public static string Value(this string value)
        {
            return value.HasVal() ? value.Trim() : null;
        }

        /// <summary>
        /// AttendWay values not listed fall back to "1", the same code as FingerPrint.
        /// </summary>
        public static string ConvertToAttendType(this AttendWay attendWay)
        {
            return attendWay switch
            {
                AttendWay.FingerPrint => "1",
                AttendWay.Passcard => "2",
                AttendWay.IDCard => "3",
                _ => "1",
            };
        }

        /// <summary>
        /// Only 1, 7, 8 and 9 have their own codes. Any other value, e.g. 2, becomes 16.
        /// </summary>
        public static int ConvertToCorpType(this long corpType)
        {
            return corpType switch
            {
                1 => 128,   //就业备案库
                7 => 8,     //特殊人员库
                8 => 32,    //审计核减库
                9 => 4,     //截留金欠薪库
                _ => 16    //其它
            };
        }

        /// <summary>
        /// Other shares code 3 with YCPL. Unlisted values map to their enum integer plus one, e.g.
        /// 5 becomes 6.
        /// </summary>
        public static int ConvertToPoliticsType(this PoliticsType politicsType)
        {
            return politicsType switch
            {
                PoliticsType.CPC => 1,    // "中国共产党员"
                PoliticsType.Probation => 2,    // "中国共产党预备党员"
                PoliticsType.YCPL => 3,    // "共青团员"
                PoliticsType.Other => 3,    // "共青团员"
                PoliticsType.DP => 4,
                _ => ((int)politicsType) + 1
            };
        }

        /// <summary>
        /// Only 1 to 4 are accepted. Any other value, including 0, throws SwitchExpressionException
        /// carrying that value.
        /// </summary>
        public static int ConvertToProjectType(this sbyte projectType)
        {
            return projectType switch
            {
                1 => 3,     //大型公共设施
                2 => 0,     //房地产 / 园林工程
                3 => 2,     //军队工程
                4 => 1,     //市政工程
                _ => throw new SwitchExpressionException(projectType),
            };
        }
    }
}
