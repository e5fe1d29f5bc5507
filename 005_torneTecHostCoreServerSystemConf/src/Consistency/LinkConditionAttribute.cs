using System;
using System.Linq;

namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
  /// <summary>This attribute states the pair of bucket types of a link, for which the System state)checker shall be applied.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class LinkConditionAttribute : Attribute
  {
    /// <summary>
    /// The three fields are set once in the constructor and never change, so an instance can be
    /// shared wherever the attribute is read.
    /// </summary>
    private readonly BucketType sourceBucket;
    private readonly BucketType targetBucket;
    private readonly bool clockwise;

    /// <summary>
    /// Initializes a new instance of the <see cref="LinkConditionAttribute"/> class.
    /// </summary>
    public LinkConditionAttribute(BucketType sourceBucket, BucketType targetBucket, bool clockwise)
    {
      // Bucket order matters: SourceBucket and TargetBucket are exposed separately, so swapping
      // the arguments describes the opposite link.
      this.sourceBucket = sourceBucket;
      this.targetBucket = targetBucket;
      this.clockwise = clockwise;
    }

    /// <summary>
    /// Gets the source of the link (from Core's perspective)
    /// </summary>
    public BucketType SourceBucket
    {
      get { return this.sourceBucket; }
    }

    /// <summary>
    /// Gets the target of the link (from Core's perspective)
    /// </summary>
    public BucketType TargetBucket
    {
      get { return this.targetBucket; }
    }


    /// <summary>
    /// Gets a value indicating whether the class named in attribute covers computed signals.
    /// </summary>
    /// <value>True if it covers computed signals, false otherwise.</value>
    public bool Clockwise
    {
      get { return this.clockwise; }
    }
    /// <summary>When overridden in a derived class, returns a value indicating whether this attribute instance is equal to a specified object.</summary>
    /// <param name="obj">An <see cref="T:System.Object" /> to compare with this instance of <see cref="T:System.Attribute" />.</param>
    /// <returns>true if this instance is equal to <paramref name="obj" />; otherwise, false.</returns>
    public override bool Match(object obj)
    {
      // Match compares only SourceBucket and Clockwise; two attributes that differ only in
      // TargetBucket count as a match.
      var assCondAtt = obj as LinkConditionAttribute;
      // A null or foreign-typed obj never matches, because the "as" cast yields null.
      return (assCondAtt != null && assCondAtt.SourceBucket == this.sourceBucket && assCondAtt.clockwise == this.clockwise);
    }
  }

}
