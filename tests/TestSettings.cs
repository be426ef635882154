using Xunit;

// The stand-in keeps the messages shown and the last wait-form text in static lists, and the
// groups show WinForms forms: test classes run one after another so that one test's messages
// never mix with another's.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
