/*
 * Builds a tab that lists the device's video and audio codecs. A two-button selector at the top
 * switches between the video list and the audio list, and each codec row expands into detail
 * tables. CreateView asks CodecInformation to load data, and OnInitialDataLoaded then splits the
 * codecs by kind, builds the selector and both lists, shows the video list and marks the tab as
 * loaded. Expand state lives in CodecTypeSection and CodecSection objects captured by the click
 * handlers, which keep each flag in step with view visibility. Export flattens DataView into a
 * page and picks each section's icon by counting the video list's children.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using AndroidUtilities.Utilities;
using NorvoNex;
using NorvoNex.Extensions;
using NorvoNex.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using static SystemInformation.DataProvider.CodecInformation;
using static IxbeBex.Utilities.CodecUtilities;
using Range = NorvoNex.Types.Range<int>;

namespace IxbeBex.Tabs
{
	/// <summary>
	/// Tab page whose content is built once, after the codec provider reports its data, and is
	/// never refreshed afterwards.
	/// </summary>
	public class DataTabCodecs: DataTab
	{
		/// <summary>
		/// Data provider created in the constructor; its Codecs collection is read once, in
		/// OnInitialDataLoaded.
		/// </summary>
		private SystemInformation.DataProvider.CodecInformation CodecInformation { get; }
		/// <summary>
		/// Expand state and list view for video codecs. CodecListView stays null until
		/// OnInitialDataLoaded runs, and Export reads its child count, so Export expects loading to
		/// have finished.
		/// </summary>
		private CodecTypeSection CodecTypeSectionVideo { get; } = new CodecTypeSection();
		private CodecTypeSection CodecTypeSectionAudio { get; } = new CodecTypeSection();

		public DataTabCodecs(Context context) : base(context)
		{
			CodecInformation = new SystemInformation.DataProvider.CodecInformation();
		}

		/// <summary>
		/// Creates the container, then hands blockThread and the callback to the provider; the
		/// callback is what actually fills the tab.
		/// </summary>
		protected override void CreateView(bool blockThread)
		{
			CreateContainer();

			CodecInformation.LoadInitialData(blockThread, OnInitialDataLoaded);
		}

		private void OnInitialDataLoaded()
		{
			//We need a list because of enumeration
			List<Codec> codecs = CodecInformation.Codecs.ToList();

			//Create the content
			IEnumerable<Codec> codecsVideo = codecs?.Where(codec => codec.IsVideo);
			// Both filters are deferred, so every enumeration (four counts in the selector, one
			// sort per list) re-runs them over the same list. A codec that is neither video nor
			// audio appears in neither list.
			IEnumerable<Codec> codecsAudio = codecs?.Where(codec => codec.IsAudio);
			// Views are added in a fixed order: selector, then video list, then audio list. Export
			// relies on video sections coming before audio ones.
			View codecTypeSelectorView = CreateCodecTypeSelectorSection(codecsVideo, codecsAudio);
			DataView.AddView(codecTypeSelectorView);
			CodecTypeSectionVideo.CodecListView = CreateCodecListSection(true, codecsVideo);
			DataView.AddView(CodecTypeSectionVideo.CodecListView);
			CodecTypeSectionAudio.CodecListView = CreateCodecListSection(false, codecsAudio);
			DataView.AddView(CodecTypeSectionAudio.CodecListView);

			// New views default to visible, so without this call both lists would show at once;
			// the tab starts on video.
			OnCodecTypeClick(CodecTypeSectionVideo, CodecTypeSectionAudio);

			// Set only after all views have been added.
			HasInitialDataLoaded = true;
		}

		private View CreateCodecTypeSelectorSection(IEnumerable<Codec> videoCodecs, IEnumerable<Codec> audioCodecs)
		{
			// Aliased codecs are counted apart from real ones. For example, 10 video codecs of
			// which 3 have AliasForName set give "Video codecs (7)" and "(3 aliases)". A null
			// sequence counts as 0.
			int videoCodecsCount = videoCodecs?.Count(codec => string.IsNullOrEmpty(codec.AliasForName)) ?? 0;
			int audioCodecsCount = audioCodecs?.Count(codec => string.IsNullOrEmpty(codec.AliasForName)) ?? 0;
			int videoCodecsAliasesCount = videoCodecs?.Count(codec => !string.IsNullOrEmpty(codec.AliasForName)) ?? 0;
			int audioCodecsAliasesCount = audioCodecs?.Count(codec => !string.IsNullOrEmpty(codec.AliasForName)) ?? 0;

			LinearLayout result = new LinearLayout(Context);
			result.SetBackgroundColor(new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.choiceheaderBackground)));

			// The HTML puts the alias count on a smaller second line; the 0.5 weights split the
			// row evenly between the two buttons.
			TextView btnVideoCodecsSelect = new Button(Context).SetTextFromHtml($"Video codecs ({videoCodecsCount})<br/><small>({videoCodecsAliasesCount} aliases)</small>");
			btnVideoCodecsSelect.SetWeight(0.5f);
			TextView btnAudioCodecsSelect = new Button(Context).SetTextFromHtml($"Audio codecs ({audioCodecsCount})<br/><small>({audioCodecsAliasesCount} aliases)</small>");
			btnAudioCodecsSelect.SetWeight(0.5f);

			// Each button shows its own section and hides the other, so exactly one list is
			// visible after a click.
			btnVideoCodecsSelect.Click += (sender, e) =>
			{
				OnCodecTypeClick(CodecTypeSectionVideo, CodecTypeSectionAudio);
			};
			btnAudioCodecsSelect.Click += (sender, e) =>
			{
				OnCodecTypeClick(CodecTypeSectionAudio, CodecTypeSectionVideo);
			};

			result.AddView(btnVideoCodecsSelect);
			result.AddView(btnAudioCodecsSelect);

			return result;
		}

		/// <summary>
		/// Returns a vertical layout holding one view per codec; it is returned even when empty so
		/// OnCodecTypeClick always has a view to show or hide.
		/// </summary>
		private ViewGroup CreateCodecListSection(bool isVideo, IEnumerable<Codec> codecs)
		{
			LinearLayout result = new LinearLayout(Context)
			                      {
				                      Orientation = Orientation.Vertical
			                      };

			if(codecs == null)
				return result;

			// OrderBy on a bool puts false first, so non-aliases come before aliases, and each
			// group is sorted by Name. For example, alias "a" and codec "b" are listed as "b",
			// then "a".
			foreach (Codec codec in codecs.OrderBy(codec => !string.IsNullOrEmpty(codec.AliasForName)).ThenBy(codec => codec.Name).ToList())
			{
				View view = CreateCodecView(isVideo, codec);
				result.AddView(view);
			}

			return result;
		}

		/// <summary>
		/// Wraps one codec in its own TableLayout: top divider, clickable header row, details row
		/// and bottom divider.
		/// </summary>
		private View CreateCodecView(bool isVideo, Codec codec)
		{
			CodecSection codecSection = new CodecSection();
			codecSection.HeaderRow = DataTabTable.CreateIconHeaderRow(Context,
			                                                          Context.GetDrawable(isVideo ? Resource.Drawable.baseline_videocam_black_36 : Resource.Drawable.baseline_volume_up_black_36),
			                                                          null,
			                                                          codec.Name,
			                                                          !string.IsNullOrEmpty(codec.AliasForName) ? $"Alias for: {codec.AliasForName}" : null,
			                                                          false);

			// Keeps the header colour consistent with OnCodecClick if a section starts out
			// expanded.
			if(codecSection.Expanded)
				codecSection.HeaderRow.SetBackgroundColor(new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)));

			// Details are built eagerly for every codec and only hidden, so expanding a row does
			// no extra work.
			codecSection.DetailsRow = CreateCodecDetailsTable(codecSection, codec);

			// The handler captures this codecSection, so each header toggles only its own details
			// row.
			codecSection.HeaderRow.Click += (sender, e) =>
			{
				OnCodecClick(codecSection);
			};

			TableLayout result = new TableLayout(Context);
			// Column 1 stretches to take the remaining width.
			result.SetColumnStretchable(1, true);
			result.AddView(DataTabTable.CreateAppDividerTop(Context));
			result.AddView(codecSection.HeaderRow);
			result.AddView(codecSection.DetailsRow);
			result.AddView(DataTabTable.CreateAppDividerBottom(Context));

			return result;
		}

		/// <summary>
		/// Builds a single row spanning two columns that stacks the basic table and, for each
		/// supported type, an advanced table plus optional audio and video tables.
		/// </summary>
		private View CreateCodecDetailsTable(CodecSection codecSection, Codec codec)
		{
			TableRow result = DataTabTable.CreateAppDetailsRow(Context);
			result.Visibility = codecSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
			LinearLayout containerLayout = new LinearLayout(Context)
			                               {
				                               Orientation = Orientation.Vertical
			                               }.SetColSpan(2);

			// The capacity of 3 is only a starting size; the list grows with the number of
			// supported types.
			List<TableLayout> tables = new List<TableLayout>(3);
			tables.Add(CreateCodecDetailsBasic(codec));

			//Create tables for each supported type
			for (int i = 0; i < codec.SupportedTypes.Count; i++)
			{
				// Numbers appear only when a codec has several types. Two types give "Advanced
				// information (1)" and "(2)"; a single type gets no number.
				int? supportedTypeNumber = codec.SupportedTypes.Count > 1 ? (int?)(i + 1) : null;
				tables.Add(CreateCodecDetailsSupportedType(codec, codec.SupportedTypes[i], supportedTypeNumber));
				// Audio and video tables come back null when the type has no such data and are
				// then left out.
				TableLayout audioTable = CreateCodecDetailsSupportedTypeAudio(codec.SupportedTypes[i], supportedTypeNumber);

				if(audioTable != null)
					tables.Add(audioTable);

				TableLayout videoTable = CreateCodecDetailsSupportedTypeVideo(codec.SupportedTypes[i], supportedTypeNumber);

				if (videoTable != null)
					tables.Add(videoTable);
			}

			// A divider goes between consecutive tables, never before the first.
			for (int i = 0; i < tables.Count; i++)
			{
				if(i > 0)
					containerLayout.AddView(DataTabTable.CreateAppDetailsSectionDivider(Context));

				containerLayout.AddView(tables[i]);
			}

			result.AddView(containerLayout);

			return result;
		}

		private TableLayout CreateCodecDetailsBasic(Codec codec)
		{
			TableLayout result = DataTabTable.CreateAppDetailsSectionTable(Context, "Basic information");
			bool isAlias = !string.IsNullOrEmpty(codec.AliasForName);

			// Combines kind and direction, e.g. "Video Encoder"; a codec that is neither video nor
			// audio shows just "Encoder" or "Decoder".
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Type", (codec.IsVideo? "Video " : codec.IsAudio ? "Audio " : null) + (codec.IsEncoder ? "Encoder" : "Decoder")));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Name", codec.Name));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Is alias", isAlias ? "Yes" : "No"));
			if (isAlias)
				DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Alias for", codec.AliasForName));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Direction", codec.IsEncoder ? "Encoder" : "Decoder"));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Provided by", CodecProviderToString(codec.Provider)));
			// Unknown nullable flags pass null rather than "No".
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Hardware\naccelerated", codec.IsHardwareAccelerated.HasValue ? codec.IsHardwareAccelerated.Value ? "Yes" : "No" : null));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Software only", codec.IsSoftwareOnly.HasValue ? codec.IsSoftwareOnly.Value ? "Yes" : "No" : null));

			return result;
		}

		private TableLayout CreateCodecDetailsSupportedType(Codec codec, CodecSupportedTypes supportedType, int? supportedTypeNumber)
		{
			// Title carries the supported type number when there is one.
			TableLayout result = DataTabTable.CreateAppDetailsSectionTable(Context, $"Advanced information{(supportedTypeNumber != null ? $" ({supportedTypeNumber.Value})" : "")}");

			// Derived from the MIME type and codec name; it is used below to turn raw profile and
			// level values into text.
			Utilities.CodecProfileLevelUtilities.ProfileLevelType? profileType = Utilities.CodecProfileLevelUtilities.MapMimeToProfileLevelType(supportedType.MimeType, codec.Name);

			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "MIME", supportedType.MimeType));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Profile type", profileType?.Description()));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Max instances\nsupported", supportedType.SupportedInstancesMax?.ToString()));

			// Encoder rows appear for encoders, and also for decoders that report any encoder
			// range or default.
			if (codec.IsEncoder || supportedType.EncoderComplexityRange != null || supportedType.EncoderQualityRange != null || supportedType.DefaultEncoderQuality != null)
			{
				DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Complexity", supportedType.EncoderComplexityRange?.ToRangeString()));
				DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Quality", $"{supportedType.EncoderQualityRange?.ToRangeString()}{(supportedType.DefaultEncoderQuality != null ? $" (default: {supportedType.DefaultEncoderQuality})" : "")}"));
				// Lists only modes whose IsSupported is true, one per line, and marks the one
				// equal to DefaultEncoderBitrate with " (default)".
				DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Bit rate modes", string.Join("\n", supportedType.EncoderBitrates.Where(o => o.IsSupported != null && o.IsSupported.Value).Select(o => BitrateModeToString(o.Mode) + (supportedType.DefaultEncoderBitrate != null && supportedType.DefaultEncoderBitrate.Value == o.Mode ? " (default)" : "")))));
			}

			// Shows only features whose IsSupported is true, appending " (Required)" when
			// IsRequired is true.
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Features", string.Join("\n", supportedType.Features.Where(feature => feature.IsSupported != null && feature.IsSupported.Value).Select(feature => CodecFeatureToString(feature.Type) + (feature.IsRequired == null || !feature.IsRequired.Value ? "" : " (Required)")))));
			// Sorted by the numeric type value, then by level, with one profile-level pair per
			// line.
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Profile levels", supportedType.ProfileLevels != null ? string.Join("\n", supportedType.ProfileLevels.OrderBy(o => (int)o.Type).ThenBy(o => (int)o.Level).Select(o => Utilities.CodecProfileLevelUtilities.GetProfileLevelTypeString(profileType, o.Type) + Utilities.CodecProfileLevelUtilities.GetProfileLevelString(profileType, o.Level))) : null));

			return result;
		}

		private TableLayout CreateCodecDetailsSupportedTypeAudio(CodecSupportedTypes supportedType, int? supportedTypeNumber)
		{
			// Returns null when no audio field has data, so the caller skips the section.
			if (supportedType.AudioBitrateMin == null &&
			    supportedType.AudioBitrateMax == null &&
			    supportedType.AudioInputChannelsSupportedMax == null &&
			    (supportedType.AudioSampleRatesRanges == null || !supportedType.AudioSampleRatesRanges.Any()) &&
			    (supportedType.AudioSampleRatesDiscreteValues == null || !supportedType.AudioSampleRatesDiscreteValues.Any()))
				return null;

			TableLayout result = DataTabTable.CreateAppDetailsSectionTable(Context, $"Audio{(supportedTypeNumber != null ? $" ({supportedTypeNumber.Value})" : "")}");

			// Bits per second are divided by 1000 and formatted with "0.##". For example, min 8000
			// and max 320000 give "8 - 320 kpbs"; with only a max set this becomes "320 kpbs".
			DataTabTable.AddDataRow(Context,
			                        result,
			                        DataTabTable.CreateDataRow(Context, "Bitrate range", supportedType.AudioBitrateMin == null && supportedType.AudioBitrateMax == null
				                                                                             ? null
				                                                                             : $"{(supportedType.AudioBitrateMin == null ? "" : $"{supportedType.AudioBitrateMin.Value / 1000d:0.##}")}{(supportedType.AudioBitrateMin != null && supportedType.AudioBitrateMax != null ? " - " : "")}{(supportedType.AudioBitrateMax == null ? "" : $"{supportedType.AudioBitrateMax.Value / 1000d:0.##}")} kpbs"));
			// A null maximum makes the lifted comparison false, so null is passed just as for 0.
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Max input channels\nsupported", supportedType.AudioInputChannelsSupportedMax > 0 ? supportedType.AudioInputChannelsSupportedMax.ToString() : null));

			// Ranges take priority over discrete values. Hz is converted to kHz with "0.###", so
			// 8000 to 48000 shows as 8 to 48 kHz and the discrete value 44100 shows as "44.1 kHz".
			if (supportedType.AudioSampleRatesRanges != null && supportedType.AudioSampleRatesRanges.Any())
				DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Sample rates", supportedType.AudioSampleRatesRanges != null ? string.Join("\n", supportedType.AudioSampleRatesRanges.Select(o => new Range<double>((double)o.From / 1000, (double)o.To / 1000).ToRangeString(format: "0.###", unit: "kHz") ?? "")) : null));
			else
				DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Sample rates", supportedType.AudioSampleRatesDiscreteValues != null ? string.Join("\n", supportedType.AudioSampleRatesDiscreteValues.Select(o => $"{(double)o / 1000:0.###} kHz")) : null));

			return result;
		}

		private TableLayout CreateCodecDetailsSupportedTypeVideo(CodecSupportedTypes supportedType, int? supportedTypeNumber)
		{
			// Returns null when nothing is known. FPS, width and height ranges count as absent
			// when both ends are 0 or below.
			if (supportedType.VideoBitrateMin == null &&
			    supportedType.VideoBitrateMax == null &&
			    (supportedType.VideoSupportedFps == null || supportedType.VideoSupportedFps.Value.From <= 0 && supportedType.VideoSupportedFps.Value.To <= 0) &&
			    supportedType.VideoWidthAlignment == null &&
			    (supportedType.VideoSupportedWidths == null || supportedType.VideoSupportedWidths.Value.From <= 0 && supportedType.VideoSupportedWidths.Value.To <= 0) &&
			    supportedType.VideoHeightAlignment == null &&
			    (supportedType.VideoSupportedHeights == null || supportedType.VideoSupportedHeights.Value.From <= 0 && supportedType.VideoSupportedHeights.Value.To <= 0) &&
			    (supportedType.VideoColorModes == null || !supportedType.VideoColorModes.Any()) &&
			    (supportedType.VideoResolutionInfoList == null || !supportedType.VideoResolutionInfoList.Any()))
				return null;

			// Keeps entries that are supported or marked max, lists min first, then max, then by
			// ascending width. Each entry is "W x H (Name)" followed by either "Not supported" or
			// an FPS line; the label reads "FPS" rather than "Supported FPS" when the achievable
			// range is 0 to 0, and that case also omits the "Achievable FPS" line.
			IEnumerable<string>  videoResolutions = supportedType.VideoResolutionInfoList?.Where(o => o.IsSupported || o.IsMax)
			                                                     .OrderByDescending(o => o.IsMin)
			                                                     .ThenByDescending(o => o.IsMax)
			                                                     .ThenBy(o => o.Width)
			                                                     .Select(o => $"{o.Width} x {o.Height}{(!string.IsNullOrEmpty(o.Name) ? " (" + o.Name + ")" : "")}\n{(!o.IsSupported ? "Not supported" : "")}{(!o.IsSupported ? "" : (o.AchievableFpsRange.From <= 0 && o.AchievableFpsRange.To <= 0 ? "FPS" : "Supported FPS") + ": " + o.SupportedFpsRange.ToRangeString() + "\n")}{(!o.IsSupported || (o.AchievableFpsRange.From <= 0 && o.AchievableFpsRange.To <= 0) ? "" : "Achievable FPS: " + o.AchievableFpsRange.ToRangeString())}");
			TableLayout result = DataTabTable.CreateAppDetailsSectionTable(Context, $"Video{(supportedTypeNumber != null ? $" ({supportedTypeNumber.Value})" : "")}");
			
			// Same layout as the audio bitrate, but in millions. For example, 64000 and 40000000
			// give "0.06 - 40 mpbs".
			DataTabTable.AddDataRow(Context,
			                        result,
			                        DataTabTable.CreateDataRow(Context, "Bitrate range", supportedType.VideoBitrateMin == null && supportedType.VideoBitrateMax == null
				                                                                             ? null
				                                                                             : $"{(supportedType.VideoBitrateMin == null ? "" : $"{supportedType.VideoBitrateMin.Value / 1000000d:0.##}")}{(supportedType.VideoBitrateMin != null && supportedType.VideoBitrateMax != null ? " - " : "")}{(supportedType.VideoBitrateMax == null ? "" : $"{supportedType.VideoBitrateMax.Value / 1000000d:0.##}")} mpbs"));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Frame rate", supportedType.VideoSupportedFps?.ToRangeString(unit: "fps")));
			// The alignment note is added only when the alignment is greater than 0.
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Supported\nwidths", supportedType.VideoSupportedWidths?.ToRangeString(unit: "pixels") + (supportedType.VideoWidthAlignment > 0 ? $"\n(alignment: {supportedType.VideoWidthAlignment} pixels)" : "")));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Supported\nheights", supportedType.VideoSupportedHeights?.ToRangeString(unit: "pixels") + (supportedType.VideoHeightAlignment > 0 ? $"\n(alignment: {supportedType.VideoHeightAlignment} pixels)" : "")));
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Color formats", supportedType.VideoColorModes != null ? string.Join("\n", supportedType.VideoColorModes.Select(o => MediaCodecCapabilityToString(o))) : null));
			// Resolution entries span several lines, so they are separated by a blank line.
			DataTabTable.AddDataRow(Context, result, DataTabTable.CreateDataRow(Context, "Resolutions", videoResolutions != null ? string.Join("\n\n", videoResolutions) : null));

			return result;
		}

		/// <summary>
		/// Keeps each section's Expanded flag in step with its list visibility.
		/// </summary>
		private void OnCodecTypeClick(CodecTypeSection codecTypeSectionShow, CodecTypeSection codecTypeSectionHide)
		{
			codecTypeSectionShow.Expanded = true;
			codecTypeSectionHide.Expanded = false;

			codecTypeSectionShow.CodecListView.Visibility = ViewStates.Visible;
			codecTypeSectionHide.CodecListView.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Toggles one codec row, showing or hiding its details and switching the header between
		/// the details background and white.
		/// </summary>
		private void OnCodecClick(CodecSection codecSection)
		{
			codecSection.Expanded = !codecSection.Expanded;
			codecSection.DetailsRow.Visibility = codecSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
			codecSection.HeaderRow.SetBackgroundColor(codecSection.Expanded ? new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)) : Color.White);
		}

		public override Page Export()
		{
			// The base export is called before the page is built.
			base.Export();

			Page result = DataExportUtilities.ExportMultiTabAndMultiTable(Caption, DataView);
			// Each exported section is treated as one codec view in DataView order. With 10 video
			// views, sections 0 to 9 get the video icon and every later one gets the audio icon.
			int codecTypeVideoCount = CodecTypeSectionVideo.CodecListView.ChildCount;

			for (int i = 0; i < result.Sections.Count; i++)
			{
				result.Sections[i].IconResourceId = i < codecTypeVideoCount ? Resource.Raw.baseline_videocam_black_36 : Resource.Raw.baseline_volume_up_black_36;
			}

			return result;
		}

		/// <summary>
		/// Does nothing, so the tab keeps the data from the initial load whatever force is.
		/// </summary>
		public override void Update(bool force)
		{
		}

		/// <summary>
		/// Pairs a codec kind's expand flag with its list view.
		/// </summary>
		private class CodecTypeSection: ExpandableSection
		{
			public ViewGroup CodecListView { get; set; }
		}

		/// <summary>
		/// Pairs a codec's expand flag with the header row and details row that OnCodecClick
		/// updates.
		/// </summary>
		private class CodecSection: ExpandableSection
		{
			public View HeaderRow { get; set; }
			public View DetailsRow { get; set; }
		}
	}
}
