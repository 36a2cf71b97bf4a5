namespace Capture.Core.Data.Jobs
{
  using System;

  /// <summary>
  /// A part of a job schedule (daily, weekly, monthly or interval): a row of its own that names its schedule.
  /// </summary>
  internal interface IJobSchedulePart
  {
    Guid ID { get; }

    bool Deleted { get; set; }

    Guid AddToDB();

    void UpdateInDB();

    void RemoveFromDB();
  }
}
