/*
 * Specifies the behaviour of LatestChangesDirectoryGatheringStrategy through nested MSTest
 * classes, using Moq mocks of IFileSystem and ICommonLoggerWrapper instead of real disk and log
 * access. The construction tests make one argument invalid at a time and expect a specific
 * exception type. The enumeration tests build one fake directory whose files carry write times
 * placed around a shared threshold. They call GetFiles in Setup before every test method, then
 * check which file names come back and what was logged.
 */
using System;
using System.IO;
using System.Linq;
using Common.LoggerWrapper;
using Common.Shared;
using FluentAssertions;
using JobManager.SlicerWrapper.Utils;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace JobManager.SlicerWrapper.Tests.EmbeddedFiles.GatheringStrategies
{
	[ TestClass ]
	public class LatestChangesDirectoryGatheringStrategyTest
	{
		[ TestClass ]
		public class WhenInitializingInstance
		{
			[ TestClass ]
			public class AndLoggerIsNull
			{
				[ TestMethod ]
				public void ShouldThrowArgumentNullException ()
				{
					new Func< LatestChangesDirectoryGatheringStrategy >( () => new LatestChangesDirectoryGatheringStrategy( @"C:\PASSWORDS", 1, DateTime.Now, null, new Mock< IFileSystem >().Object ) ).Should().Throw< ArgumentNullException >();
				}
			}

			[ TestClass ]
			public class AndFileSystemIsNull
			{
				[ TestMethod ]
				public void ShouldThrowArgumentNullException ()
				{
					new Func< LatestChangesDirectoryGatheringStrategy >( () => new LatestChangesDirectoryGatheringStrategy( @"C:\PASSWORDS", 1, DateTime.Now, new Mock< ICommonLoggerWrapper >().Object, null ) ).Should().Throw< ArgumentNullException >();
				}
			}

			[ TestClass ]
			public class AndMaxFileCountIsZero
			{
				[ TestMethod ]
				public void ShouldThrowArgumentOutOfRangeException ()
				{
					var fsMock = new Mock< IFileSystem >();
					// DirectoryExists is made to return true so that the loose mock's default of
					// false cannot raise DirectoryNotFoundException, leaving the zero count as the
					// only invalid input.
					fsMock.Setup( x => x.DirectoryExists( @"C:\PASSWORDS" ) ).Returns( true );

					new Func< LatestChangesDirectoryGatheringStrategy >( () => new LatestChangesDirectoryGatheringStrategy( @"C:\PASSWORDS", 0, DateTime.Now, new Mock< ICommonLoggerWrapper >().Object, fsMock.Object ) ).Should().Throw< ArgumentOutOfRangeException >();
				}
			}

			[ TestClass ]
			public class AndBasePathIsNull
			{
				[ TestMethod ]
				public void ShouldThrowArgumentException ()
				{
					// Throw<ArgumentException> also accepts derived types such as
					// ArgumentNullException, so a null path passes whichever of the two is thrown.
					new Func< LatestChangesDirectoryGatheringStrategy >( () => new LatestChangesDirectoryGatheringStrategy( null, 1, DateTime.Now, new Mock< ICommonLoggerWrapper >().Object, new Mock< IFileSystem >().Object ) ).Should().Throw< ArgumentException >();
				}
			}

			[ TestClass ]
			public class AndBasePathIsEmpty
			{
				[ TestMethod ]
				public void ShouldThrowArgumentException ()
				{
					new Func< LatestChangesDirectoryGatheringStrategy >( () => new LatestChangesDirectoryGatheringStrategy( "", 1, DateTime.Now, new Mock< ICommonLoggerWrapper >().Object, new Mock< IFileSystem >().Object ) ).Should().Throw< ArgumentException >();
				}
			}

			[ TestClass ]
			public class AndDirectoryDoesNotExist
			{
				[ TestMethod ]
				public void ShouldThrowDirectoryNotFoundException ()
				{
					var fsMock = new Mock< IFileSystem >();
					// It.IsAny makes every path report as missing, whatever exact form of the path
					// the strategy checks.
					fsMock.Setup( x => x.DirectoryExists( It.IsAny< string >() ) ).Returns( false );

					new Func< LatestChangesDirectoryGatheringStrategy >( () => new LatestChangesDirectoryGatheringStrategy( @"C:\NON-EXISTENT\", 1, DateTime.Now, new Mock< ICommonLoggerWrapper >().Object, fsMock.Object ) ).Should().Throw< DirectoryNotFoundException >();
				}
			}
		}

		[ TestClass ]
		public class WhenEnumeratingFiles
		{
			[ TestClass ]
			public class AndDirectoryExists
			{
				/// <summary>
				/// Seven files are listed and five of them are old, exact-threshold or .exe, which
				/// leaves three eligible; a cap of 2 therefore forces the strategy to drop one
				/// eligible file.
				/// </summary>
				private const int    MAX_FILE_COUNT        = 2;
				private const string DIR                   = @"C:\WHATEVER\";
				private const string EXACT_THRESHOLD_FILE  = "threshold.dat";
				private const string EXE_FILE              = "embedded.exe";
				private const string NEWER_FILE_1          = "logs1.txt";
				private const string NEWER_FILE_2          = "logs2.txt";
				private const string NEWER_FILE_3          = "logs3.txt";
				private const string OLDER_FILE_1          = "older1.dat";
				private const string OLDER_FILE_2          = "older2.dat";

				private Mock< ICommonLoggerWrapper > _loggerMock;
				private string[]                     _returnedFiles;
				private DateTime                     _timeThreshold;

				[ TestInitialize ]
				public void Setup ()
				{
					// One threshold value is shared by the mocked write times, the constructor and
					// the logged-message check, so all three line up to the same instant.
					_timeThreshold = DateTime.Now;
					_loggerMock    = new Mock< ICommonLoggerWrapper >();

					Mock< IFileSystem > fu = new Mock< IFileSystem >();
					fu.Setup( x => x.DirectoryExists( DIR ) ).Returns( true );
					// Worked through with threshold T: older2 (T-2s) and older1 (T-1s) are too
					// old; threshold.dat (T) is excluded because it is not strictly newer;
					// embedded.exe (T+4s) is excluded by type; logs1, logs2 and logs3 (T+1s to
					// T+3s) remain, and a cap of 2 keeps logs3 and logs2.
					fu.Setup( x => x.EnumerateFiles( DIR, SearchOption.TopDirectoryOnly ) ).Returns( new[] { OLDER_FILE_2, OLDER_FILE_1, EXACT_THRESHOLD_FILE, EXE_FILE, NEWER_FILE_1, NEWER_FILE_2, NEWER_FILE_3 } );

					fu.Setup( x => x.GetFileLastWriteTime( OLDER_FILE_2 ) ).Returns( _timeThreshold.AddSeconds( -2 ) );
					fu.Setup( x => x.GetFileLastWriteTime( OLDER_FILE_1 ) ).Returns( _timeThreshold.AddSeconds( -1 ) );
					fu.Setup( x => x.GetFileLastWriteTime( EXACT_THRESHOLD_FILE ) ).Returns( _timeThreshold );
					fu.Setup( x => x.GetFileLastWriteTime( NEWER_FILE_1 ) ).Returns( _timeThreshold.AddSeconds( 1 ) );
					fu.Setup( x => x.GetFileLastWriteTime( NEWER_FILE_2 ) ).Returns( _timeThreshold.AddSeconds( 2 ) );
					fu.Setup( x => x.GetFileLastWriteTime( NEWER_FILE_3 ) ).Returns( _timeThreshold.AddSeconds( 3 ) );
					// The .exe file gets the newest time of all, so its absence from the result
					// can only come from filtering by file type, not from age or the cap.
					fu.Setup( x => x.GetFileLastWriteTime( EXE_FILE ) ).Returns( _timeThreshold.AddSeconds( 4 ) );

					LatestChangesDirectoryGatheringStrategy strategy = new LatestChangesDirectoryGatheringStrategy( DIR, MAX_FILE_COUNT, _timeThreshold, _loggerMock.Object, fu.Object );
					// ToArray forces enumeration inside Setup, so the file-system calls and the
					// log message have happened before any test method inspects them.
					_returnedFiles = strategy.GetFiles().ToArray();
				}

				[ TestMethod ]
				public void ShouldNotReturnFilesThatAreOlderThanThreshold ()
				{
					_returnedFiles.Should().NotContain( new[] { OLDER_FILE_1, OLDER_FILE_2 } );
				}

				[ TestMethod ]
				public void ShouldNotReturnFilesThatExactlyMatchTimeThreshold ()
				{
					_returnedFiles.Should().NotContain( EXACT_THRESHOLD_FILE );
				}

				[ TestMethod ]
				public void ShouldNotContainExeFile ()
				{
					_returnedFiles.Should().NotContain( EXE_FILE );
				}

				[ TestMethod ]
				public void ShouldContainOnlyTwoNewestFiles ()
				{
					// BeEquivalentTo ignores order, so this checks which two files are returned,
					// not that they come newest first.
					_returnedFiles.Should().BeEquivalentTo( NEWER_FILE_3, NEWER_FILE_2 );
				}

				[ TestMethod ]
				public void ShouldLogMessage ()
				{
					// Verify without a Times argument passes if Info was called at least once with
					// exactly this text, so the millisecond format of the threshold and the
					// trailing backslash of DIR must match.
					_loggerMock.Verify( x => x.Info( $"Gathering up to {MAX_FILE_COUNT} file(s) " + string.Concat( $"that are newer than '{_timeThreshold:yyyy-MM-dd HH:mm:ss.fff}' ", $"from directory '{DIR}'." ) ) );
				}
			}
		}
	}
}
