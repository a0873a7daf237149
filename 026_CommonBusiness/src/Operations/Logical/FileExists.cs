/*
 * Checks whether one file exists and branches on the answer: Ok when found, NotOk otherwise. The
 * path comes from InputPath when that is set at run time. Otherwise it is the configured FilePath,
 * optionally placed under the USB drive folder reported by the peripherals manager.
 */
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
	public class FileExists : ConditionalOperation, IFileExists
	{

		private readonly IPeripheralsManager m_peripheralsManager;

		public bool OnUsbDrive { get; set; }
		public string FilePath { get; set; }
		/// <summary>
		/// Not set by the constructor, so it starts null and the configured path is used.
		/// </summary>
		public string InputPath { get; set; }

		public FileExists(IFileExistsConfiguration configuration, IPrinter printer,
			IErrorHandler errorHandler, IParameterManager parameterManager, IPeripheralsManager peripheralsManager)
			: base(OperationPrimitive.FileExists, configuration, errorHandler, parameterManager)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}
			if (configuration.IsValid == false)
			{
				throw new ArgumentOutOfRangeException("configuration");
			}
			if (peripheralsManager == null)
			{
				throw new ArgumentNullException("peripheralsManager");
			}

			m_peripheralsManager = peripheralsManager;

			FilePath = configuration.FilePath;
			OnUsbDrive = configuration.OnUsbDrive;
		}

		public override async Task<OperationResult> Run(CancellationToken cancellationToken)
		{
			Logger.Log(LogLevel.Debug, "Running " + this.DisplayName + " ");
			await Task.Delay(0, cancellationToken);
			
			var ruleResult = false;
			var newPath = FilePath;

			// A non-empty InputPath overrides the configured path completely, and the USB flag is
			// ignored. A null InputPath is treated as empty.
			if (string.IsNullOrEmpty(InputPath))
			{
				if (OnUsbDrive)
				{
					var FolderPath = m_peripheralsManager.UsbDrive;
					// With no USB drive reported, the result stays false and the logged path is
					// the bare configured FilePath.
					if (FolderPath != null)
					{
						// Plain concatenation with no separator added, so the drive folder must
						// end with one or FilePath must start with one, as in E:\ followed by
						// logs\a.txt.
						newPath = FolderPath + FilePath;
						ruleResult = File.Exists(newPath);
					}
				}
				else
				{
					ruleResult = File.Exists(newPath);
				}
			}
			else
			{
				newPath = InputPath;
				ruleResult = File.Exists(newPath);
			}

			Logger.Log(LogLevel.Debug, "FilePath:" + newPath);
			Logger.Log(LogLevel.Debug, $"FileExists: Rule evaluated to {ruleResult}");
			NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;
			// Run always reports success; the existence result is carried only by the chosen
			// index.
			return new OperationResult(true, NextOperationIndex);
		}
	}
}
