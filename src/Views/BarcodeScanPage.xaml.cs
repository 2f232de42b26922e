using CommunityToolkit.Maui.Views;
using IsSame.MAUI.Models;
using IsSame.MAUI.Services;
using IsSame.MAUI.ViewModels;

namespace IsSame.MAUI.Views;

[QueryProperty(nameof(UserId), nameof(UserId))]  // 쿼리 매개변수 바인딩 설정
public partial class BarcodeScanPage : ContentPage
{
    private readonly BarcodeViewModel barcodeViewModel;
    private readonly ScanHistoryClientService? scanHistoryClientService;
    private string? userId;

    /// <summary>
    /// Set from the navigation query parameter UserId and saved with each scan record.
    /// </summary>
    public string? UserId
    {
        get => userId;
        set => userId = value;
    }

    public BarcodeScanPage()
    {
        InitializeComponent();

        barcodeViewModel = new BarcodeViewModel();
        scanHistoryClientService = new ScanHistoryClientService();

        // 정의된 BarcodeScanPage.xaml에 BarcodeViewModel을 바인딩한다.
        BindingContext = barcodeViewModel;

        // MediaElement 컨트롤 이벤트를 연결한다.
        barcodeViewModel.WhatSoundSource += async (sender, soundSource) =>
        {
            if (!string.IsNullOrEmpty(soundSource))
            {
                // The name from WhatSoundSource is resolved as an embedded resource, so it must
                // match a bundled resource name; an empty or null name skips sound, saving and
                // clearing.
                mediaElement.Source = MediaSource.FromResource(soundSource);
                mediaElement.Play();

                // 3초 대기: 출력 결과 눈으로 확인하기 위하여...
                await Task.Delay(3000);

                // Record 데이터를 만들어서 저장한다.
                if (!await SaveScanData())
                {
                    // The record was not stored: the fields keep the scan so that it can be sent again.
                    await DisplayAlertAsync("Save Failed", "The scan record was not stored. Please try again.", "OK");
                    return;
                }

                // 입력 컨트롤 초기화
                EntrySourceIngredientCode.Text = string.Empty;
                // The fields are cleared only after SaveScanData has stored the record.
                EntrySourceLotNumber.Text = string.Empty;
                EntryTargetInredientCode.Text = string.Empty;

                // 원자재코드 초기화
                EntrySourceIngredientCode.Focus();
            }
        };
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        MainThread.BeginInvokeOnMainThread( async () =>
        {
            // The half-second delay lets the page finish appearing before focus is set, so the
            // code field is ready for the first scan.
            await Task.Delay(500);
            EntrySourceIngredientCode.Focus(); // 화면이 나타난 후 포커스 설정
        } );
    }

    private void BtnEntryInitialize_Clicked( object sender, EventArgs e )
    {
        // 입력 컨트롤 초기화
        EntrySourceIngredientCode.Text = string.Empty;
        EntrySourceLotNumber.Text = string.Empty;
        EntryTargetInredientCode.Text = string.Empty;

        // 원자재코드 초기화
        EntrySourceIngredientCode.Focus();
    }

    private async Task<bool> SaveScanData()
    {
        ScanData scanData = new ScanData()
        {
            UserId = this.userId,
            IngredientCode = EntrySourceIngredientCode.Text,
            LotNumber = EntrySourceLotNumber.Text,
            IngredientCodeTarget = EntryTargetInredientCode.Text,
            ScanDate = DateTime.Now
        };

        // Returns whether the record was stored, for the caller to clear the fields only then.
        return await scanHistoryClientService.AddScanHistory( scanData );
    }

    private void EntrySourceIngredientCode_Completed( object sender, EventArgs e )
    {
        // 원물 코드에서 커서 이동이 완료되면, 이벤트 발생되어 이동함.
        EntrySourceLotNumber.Focus(); 
    }

    private void EntrySourceLotNumber_Completed( object sender, EventArgs e )
    {
        // 원물 롯트에서 커서 이동이 완료되면, 이벤트 발생되어 이동함.
        EntryTargetInredientCode.Focus();
    }

    private void EntryTargetInredientCode_Completed( object sender, EventArgs e )
    {
        // 타겟 코드에서 커서 이동이 완료되면, 이벤트 발생되어 이동함.
        // 출력 소리 발생
        if(BindingContext is BarcodeViewModel viewModel)
        { 
            // A sound plays, and the scan is saved, only when PlaySoundCommand allows execution.
            if(viewModel.PlaySoundCommand.CanExecute(null))
            {
                viewModel.PlaySoundCommand.Execute(null);
            }
        }
    }
}
