/*
 * Adapts the shared Property argument model to the report printer. The constructor passes the
 * invalid-parameter and missing-parameter messages to the base and loads folder paths from
 * BomETLConfigure. ParseArgument then adds two checks after the base parse: the licence key must
 * be a report licence, and exactly one instance setup id must be given. A failed check records an
 * error under its parameter name and makes parsing return false.
 */
using System;
using System.Linq;
using Common;
using ReportETLConfigure;
using ReportETLConfigure.ETL;

using ReportPrinter.Properties;

namespace ReportPrinter.Arguments
{
    /// <summary>
    /// The PrinterProperty.
    /// </summary>
    public class PrinterProperty : Property
    {
        #region ----- メンバー -----
        /// <summary>
        /// The configuration object is kept after LoadConf copies its BFD and designer roots into
        /// the base properties.
        /// </summary>
        private BomETLConfigure conf;
        #endregion

        #region ----- パブリックメソッド -----

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterProperty"/> class.
        /// </summary>
        public PrinterProperty() : base(Resources.PARAMETER_INVALID, Resources.PARAMETER_NOT_SPECIFIED)
        {
            // Runs during construction, so BFDRootPath and DesignDir are already set before any
            // argument is parsed.
            LoadConf();
        }

        /// <summary>
        /// The ParseArgument.
        /// </summary>
        /// <param name="args">The args<see cref="string[]"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool ParseArgument(string[] args)
        {
            bool ret = base.ParseArgument(args);

            // The extra checks run only after a successful base parse. The licence and id checks
            // are independent, so one call can report both errors.
            if (ret)
            {
                ReportETLConfigure.LicenseInfo licenceInfo = new ReportETLConfigure.LicenseInfo(this.LicenceKey);
                if (!licenceInfo.IsReportLicense)
                {
                    string errmsg = Resources.MsgErrLicenseKeyInvalid;
                    this.ErrorMessages.Add("l", errmsg);
                    ret = false;
                }
                else
                {
                    // The validated licence is kept as EnableLicenceInfo, which later supplies the
                    // evaluation flag for the reports.
                    this.LicenceKeys.Add(licenceInfo);
                    this.EnableLicenceInfo = licenceInfo;
                }

                // Both zero ids and two or more ids fail here, and both cases use the
                // PARAMETER_MULTIPLE message.
                if (!this.InstanceSetupIds.Count.Equals(1))
                {
                    string errmsg = string.Format(Resources.PARAMETER_MULTIPLE, PARAM_INSTANCE_SETUP_ID);
                    this.ErrorMessages.Add(PARAM_INSTANCE_SETUP_ID, errmsg);
                    ret = false;
                }
                else
                {
                    // The id is the key of the single entry in InstanceSetupIds.
                    this.InstanceSetupId = this.InstanceSetupIds.First().Key;
                }
            }
            return ret;
        }


        /// <summary>
        /// The LoadConf.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool LoadConf()
        {
            this.conf = new BomETLConfigure();
            this.BFDRootPath = this.conf.BFDConfRoot;
            this.DesignDir = this.conf.DesignerRoot;

            return true;
        }
        #endregion
    }
}
