using System;

using Obvorix.Data;

namespace Obvorix.Drivers {
    /// <summary>
    /// Provides the structure and format of the JUD files.
    /// </summary>
    public sealed class JUDFileInformation {
        /// <summary>
        /// Fields are split on a comma and surrounding double quotes are trimmed off each field.
        /// </summary>
        public const String JUDDelimString = ",";
        public const String JUDTrimString = "\"";
        public JUDFileInformation() { }

        public const String JUDFileExtension = ".jud";

        /// <summary>
        /// Provides a list of column names used in a JUD file.
        /// 
        /// Note: The enum names suggest the column names but are not necessarily the actual
        /// names actually used within a JUD file; they act as index positions within the first
        /// line of a JUD file.
        /// </summary>
        public sealed class NonGestaltJUDDescription {
            public NonGestaltJUDDescription() { }

            /// <summary>
            /// Provides a list of column names used in a JUD file.
            /// 
            /// Note: The enum names suggest the column names, but it not necessarily the actual
            /// names actually used within a JUD file; it acually acts as index positions within
            /// the first line of a JUD file.
            /// </summary>
            public enum NonGestaltJUDFileColumnTypes {
                /// <summary>
                /// Values are zero-based positions in a line, so inserting or reordering members
                /// shifts every later column.
                /// </summary>
                ItemName = 0,
                ItemDescription,
                TimeInvolvedInMilliSeconds,
                Score,
                MaxScore,
                Weight,
                WeightedScore,
                WeightedMaxScore,
                SkillGroupNum,
                SkillGroupName,
                SkillGroupMaxScore,
                SkillGroupScore,
                Comment,
                Sequence,
                Viewed
            }
        }

        /// <summary>
        /// Provides the structure and format of the JUD files.
        /// </summary>
        public sealed class GestaltJUDDescription {
            public GestaltJUDDescription() { }

            /// <summary>
            /// Column positions on the first header line of a Gestalt file, describing the whole
            /// exam.
            /// </summary>
            public enum GestaltItemHeaderDetailsFirstLineColumnTypes {
                Exam = 0,
                CandidateID,
                FormID,
                CompleteTime,
                ElapsedTime
            }

            /// <summary>
            /// Column positions on the header line of each item.
            /// </summary>
            public enum GestaltItemHeaderDetailsSecondLineColumnTypes {
                Description = 0,
                Label,
                VisitTime,
                Gestalt,
                AwardCount,
                Comments,
                Sequence,
                Visited
            }

            /// <summary>
            /// Column positions on each detail line of an item; the last two columns each pack two
            /// values that the properties of GestaltItemDetail split apart.
            /// </summary>
            public enum GestaltItemDetailsColumnTypes {
                Description = 0,
                Label,
                SkillGroup_Objective,
                PointValue_PointID
            }

            public class GestaltExamDetail {
                public String Exam;
                public String FormID;
                public String CandidateID;
                public DateTime CompletedTime;
                public TimeSpan ElapsedTime;
            }

            public class GestaltItemHeader {
                public String Description;
                public TimeSpan VisitTime;
                public String Label;
                public int AwardCount;
                public String Comments;
                public int Sequence;
                public Boolean Visited;
            }

            public class GestaltItemDetail {
                public String Description;
                public String Label;
                public String SkillGroup_Objective;
                public String PointValue_PointID;

                /// <summary>
                /// Determine the Objective.
                /// </summary>
                /// <returns>This item's Objective.</returns>
                public String Objective {
                    get {
                        String retVal = null;
                        // The first character is taken as the skill group and the rest as the
                        // objective; a value that is only whitespace counts as empty and yields
                        // null.
                        if (!this.SkillGroup_Objective.IsNullOrEmptyTrim())
                            retVal = this.SkillGroup_Objective.Substring(1);
                        return retVal;
                    }
                }

                /// <summary>
                /// Determine the PointID.
                /// </summary>
                /// <returns>This item's PointID.</returns>
                public String PointID {
                    get {
                        String retVal = null;
                        if (!this.PointValue_PointID.IsNullOrEmptyTrim())
                            retVal = this.PointValue_PointID.Substring(this.PointValue_PointID.IndexOf('.') + 1);
                        return retVal;
                    }
                }

                /// <summary>
                /// Determine the PointValue.
                /// </summary>
                /// <returns>This item's PointValue.</returns>
                public String PointValue {
                    get {
                        String retVal = null;
                        // Everything before the first '.' is the point value, e.g. "5.A7" gives
                        // "5". With no '.', Substring gets length -1 and throws
                        // ArgumentOutOfRangeException.
                        if (!this.PointValue_PointID.IsNullOrEmptyTrim())
                            retVal = this.PointValue_PointID.Substring(0, this.PointValue_PointID.IndexOf('.'));
                        return retVal;
                    }
                }

                /// <summary>
                /// Determine the SkillGroup.
                /// </summary>
                /// <returns>This item's SkillGroup.</returns>
                public String SkillGroup {
                    get {
                        String retVal = null;
                        // Only the first character is the skill group, so a multi-character group
                        // cannot be represented; "3B" gives "3".
                        if (!this.SkillGroup_Objective.IsNullOrEmptyTrim())
                            retVal = this.SkillGroup_Objective.Substring(0, 1);
                        return retVal;
                    }
                }
            }
        }

    }
}
